/*
 * Popup that offers one of four fixed quests to the player. On open it reads the player's
 * "CurrentNPC" custom var as an entity id and stops if that id is zero or no living entity has it.
 * Otherwise it reads "$varZalroDexQuestNumber", resets it to 0, and for the values 1 to 4 creates
 * the matching quest and shows its parsed name and offer text. Confirm adds the created quest to
 * the player's journal and closes the window group. Cancel hides the panel and closes it.
 */
using UnityEngine;
using System.Runtime.Remoting.Messaging;
using Audio;

class XUiC_OfferQuestPopupRebirth : XUiController
{
	private Quest quest;

    public XUiV_Label LabelQuestName;
    public XUiV_Label LabelQuestOffer;

    public XUiV_Panel Panel;
	
	string strQuestID = "";

    public int QuestGiverID { get; private set; }

    public Quest Quest
    {
        get
        {
            return this.quest;
        }
        set
        {
            this.quest = value;
            // Setting Quest marks the controller dirty so the host can refresh it.
            this.IsDirty = true;
            return;
        }
    }

    public override void Init()
    {
        base.Init();
		Panel = (XUiV_Panel)base.GetChildById("Popup").ViewComponent;
        (Panel.Controller.GetChildById("btnCancel") as XUiC_SimpleButton).OnPressed += this.BtnCancel_OnPressed;
        (Panel.Controller.GetChildById("btnConfirm") as XUiC_SimpleButton).OnPressed += this.BtnConfirm_OnPressed;
		LabelQuestName = (XUiV_Label)Panel.Controller.GetChildById("questName").ViewComponent;
        LabelQuestOffer = (XUiV_Label)Panel.Controller.GetChildById("questOffer").ViewComponent;
    }

    public override void OnOpen()
    {	
        EntityPlayer player = this.xui.playerUI.entityPlayer;
		
		int entityGuid = 0;
		if(player.Buffs.HasCustomVar("CurrentNPC"))
        {
			entityGuid = (int)player.Buffs.GetCustomVar("CurrentNPC");
        }

		// These early returns happen before the panel is made visible and before base.OnOpen runs.
		if (entityGuid == 0)
        {
			return;
		}
		
        EntityAlive entityAlive = player.world.GetEntity(entityGuid) as EntityAlive;
		
		if (entityAlive == null)
        {
            return;
        }
		
		float questNumber = 0f;
		if (player.Buffs.HasCustomVar("$varZalroDexQuestNumber"))
		{       
            questNumber = player.Buffs.GetCustomVar("$varZalroDexQuestNumber");
        }
		// The quest number is consumed: it is reset to 0 on every open that reaches this point, so
		// the next open only offers a quest if the number has been set again.
		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 0f, true);
		
		// Exact float comparisons choose the quest; for example, 2 selects
		// "quest_ZalroDexMissionBrownPaste". Any value other than 1 to 4 creates nothing, and
		// Quest and the labels keep what they held before.
		if (questNumber == 1f)
        {
			strQuestID = "quest_ZalroDexEventNanos";
            this.Quest = QuestClass.CreateQuest(strQuestID);
			
			LabelQuestName.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Name);
			LabelQuestOffer.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Offer);
		}
		if (questNumber == 2f)
        {
			strQuestID = "quest_ZalroDexMissionBrownPaste";
            this.Quest = QuestClass.CreateQuest(strQuestID);
			
			LabelQuestName.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Name);
			LabelQuestOffer.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Offer);
		}
		if (questNumber == 3f)
        {
			strQuestID = "quest_ZalroDexMissionChickenCoop";
            this.Quest = QuestClass.CreateQuest(strQuestID);
			
			LabelQuestName.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Name);
			LabelQuestOffer.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Offer);
		}
		if (questNumber == 4f)
        {
			strQuestID = "quest_ZalroDexMissionAmmoMachine";
            this.Quest = QuestClass.CreateQuest(strQuestID);
			
			LabelQuestName.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Name);
			LabelQuestOffer.Text = this.Quest.GetParsedText(this.Quest.QuestClass.Offer);
		}
		
		
        this.Panel.IsVisible = true;
        base.OnOpen();
    }

    private void BtnConfirm_OnPressed(XUiController _sender, int _mouseButton)
    {
		EntityPlayer player = this.xui.playerUI.entityPlayer;
		
        // Adds whatever Quest currently holds, which is the quest created by the last open that
        // matched a number.
        player.QuestJournal.AddQuest(this.Quest, true);
		
		xui.playerUI.windowManager.Close(this.windowGroup.ID);
    }

    private void BtnCancel_OnPressed(XUiController _sender, int _mouseButton)
    {
		EntityPlayer player = this.xui.playerUI.entityPlayer;
		
		this.Panel.IsVisible = false;
		
		xui.playerUI.windowManager.Close(this.windowGroup.ID);
    }

    public override void OnClose()
    {
        // HasWindow is tested before IsWindowOpen and Close so that only an existing "dialog"
        // group is closed.
        if (xui.playerUI.windowManager.HasWindow("dialog") && xui.playerUI.windowManager.IsWindowOpen("dialog"))
            xui.playerUI.windowManager.Close("dialog");

        base.OnClose();
    }
}
