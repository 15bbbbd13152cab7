/*
 * Init caches the sprite, labels and two buttons, and wires Ok and Trader to their handlers. It
 * also stores the window group id in the static ID, which each later Init overwrites. Ok grants
 * the parsed item list, then the tools and skill levels for previewIndex 2 or 3, then the quest,
 * and closes the window. Trader fires the configured game event and closes. The bindings feed
 * window position and image size to the layout, plus the description height left over once the
 * image is placed.
 */
using UnityEngine;

/// <summary>
/// Intro page whose buttons grant items, starter tools, skill levels and a quest, or fire a game
/// event. Fields come from the window's declaration in the layout: the host hands the controller
/// each of its attributes (ParseAttribute) as it loads the window.
/// </summary>
public class XUiC_PreviewInformationWindowRebirth : XUiController
{
    public static string ID = "";
    /// <summary>
    /// Each default stays in place when the layout omits that attribute; previewIndex -1 matches
    /// none of the Ok branches or the trader check.
    /// </summary>
    public int windowX = -1;
    public int windowY = -1;
    public int imageWidth = 0;
    public int imageHeight = 0;
    public int previewIndex = -1;
    public string quest = "";
    public string gameevent = "";
    public string items = "";
    public string trader = "";

    public XUiV_Sprite imagePreview;
    public XUiV_Label description;
    public XUiV_Label title;
    public XUiV_Panel content;
    public XUiC_SimpleButton btnOk;
    public XUiC_SimpleButton btnTrader;

    public override void Init()
    {
        base.Init();
        ID = (this.windowGroup.ID);

        this.imagePreview = (XUiV_Sprite)base.GetChildById("imagePreview").ViewComponent;
        this.btnOk = (base.GetChildById("btnOk") as XUiC_SimpleButton);
        this.btnTrader = (base.GetChildById("btnTrader") as XUiC_SimpleButton);
        this.btnOk.OnPressed += this.BtnOk_OnPressed;
        this.btnTrader.OnPressed += this.BtnTrader_OnPressed;
        this.description = (XUiV_Label)base.GetChildById("descriptionText").ViewComponent;
        this.title = (XUiV_Label)base.GetChildById("title").ViewComponent;
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        if (this.IsDirty)
        {
            base.RefreshBindings(true);
            this.IsDirty = false;
        }
    }

    private void BtnOk_OnPressed(XUiController _sender, int _mouseButton)
    {
        if (this.items != "")
        {
            // The items format is entries split by '~', each "name,count,quality". For example,
            // "itemA,3~itemB,1,4" gives 3 itemA at quality 1 and 1 itemB at quality 4 if it has
            // quality. The count defaults to 1 and the quality to 1, and pieces after the third
            // are ignored.
            string[] _itemList = this.items.Split('~');
            for (int i = 0; i < _itemList.Length; i++)
            {
                string[] _itemPiece = _itemList[i].Split(',');
                ItemValue _itemValue = null;
                int _itemValueint = 1;
                int _itemValuequality = 1;
                for (int i2 = 0; i2 < _itemPiece.Length; i2++)
                {
                    if (i2 == 0)
                    {
                        _itemValue = ItemClass.GetItem(_itemPiece[i2]);
                    }
                    else if (i2 == 1)
                    {
                        // int.Parse throws on a count that is not an integer, which stops the
                        // whole grant.
                        _itemValueint = int.Parse(_itemPiece[i2]);
                    }
                    else if (i2 == 2)
                    {
                        // The quality piece is read only for items that have quality; otherwise it
                        // stays 1.
                        if (_itemValue.HasQuality)
                        {
                            _itemValuequality = int.Parse(_itemPiece[i2]);
                        }
                    }
                }
                RebirthUtilities.addToPlayerInventory(_itemValue, xui.playerUI.entityPlayer, _itemValueint, "", _itemValuequality, false, -1);
            }
        }
        if (previewIndex == 2)
        {
            // Index 2 gives the stone repair axe and stone shovel, each only if the player does
            // not already hold one.
            if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolRepairT0StoneAxe"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolRepairT0StoneAxe"), xui.playerUI.entityPlayer, 1, "", 1, true, 1);
            if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolShovelT0StoneShovel"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolShovelT0StoneShovel"), xui.playerUI.entityPlayer, 1, "", 1, true, 1);
        }
        else if (previewIndex == 3)
        {
            // The class book is given on every Ok press at index 3, with no check for an existing
            // copy.
            RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("ZalroDexClassBookGeneric"), xui.playerUI.entityPlayer, 1, "", 1, false, -1);

            string gameStartSelection = RebirthVariables.customJumpstart;
            // The "classbookessentials" jumpstart adds iron tools and a wrench, and lifts four
            // progressions to minimum levels.
            if(gameStartSelection == "classbookessentials")
            {
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolAxeT1IronFireaxe"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolAxeT1IronFireaxe"), xui.playerUI.entityPlayer, 1, "", 1, true, 2);
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolPickT1IronPickaxe"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolPickT1IronPickaxe"), xui.playerUI.entityPlayer, 1, "", 1, true, 2);
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolShovelT1IronShovel"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolShovelT1IronShovel"), xui.playerUI.entityPlayer, 1, "", 1, true, 2);
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolSalvageT1Wrench"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolSalvageT1Wrench"), xui.playerUI.entityPlayer, 1, "", 1, true, 1);
                ProgressionValue progressionValue = this.xui.playerUI.entityPlayer.Progression.GetProgressionValue("ZalroDexMiningTools");
                // The null check skips a progression the player does not have.
                if (progressionValue != null)
                {
                    // Levels are only raised, never lowered. At level 30 the level becomes 50, the
                    // variable is set to 0.5 and the attribute is processed. At level 60 nothing
                    // changes and the variable is not written.
                    if (progressionValue.Level < 50)
                    {
                        progressionValue.Level = 50;
                        RebirthVariables.localVariables["$varZalroDexMinePercUnit"] = 0.5f;
                        RebirthUtilities.ProcessAttribute(this.xui.playerUI.entityPlayer, "$varZalroDexMinePercUnit", false);
                    }
                }
                progressionValue = this.xui.playerUI.entityPlayer.Progression.GetProgressionValue("ZalroDexDiggingTools");
                if (progressionValue != null)
                {
                    if (progressionValue.Level < 50)
                    {
                        progressionValue.Level = 50;
                        RebirthVariables.localVariables["$varZalroDexDigPercUnit"] = 0.75f;
                        RebirthUtilities.ProcessAttribute(this.xui.playerUI.entityPlayer, "$varZalroDexDigPercUnit", false);
                    }
                }
                progressionValue = this.xui.playerUI.entityPlayer.Progression.GetProgressionValue("craftingChoppingTools");
                if (progressionValue != null)
                {
                    if (progressionValue.Level < 50)
                    {
                        progressionValue.Level = 50;
                        RebirthVariables.localVariables["$varZalroDexChopPercUnit"] = 0.5f;
                        RebirthUtilities.ProcessAttribute(this.xui.playerUI.entityPlayer, "$varZalroDexChopPercUnit", false);
                    }
                }
                progressionValue = this.xui.playerUI.entityPlayer.Progression.GetProgressionValue("craftingSalvageTools");
                if (progressionValue != null)
                {
                    // Salvage tools use a lower floor of 10, paired with the value 0.1.
                    if (progressionValue.Level < 10)
                    {
                        progressionValue.Level = 10;
                        RebirthVariables.localVariables["$varZalroDexSalvageToolsPercUnit"] = 0.1f;
                        RebirthUtilities.ProcessAttribute(this.xui.playerUI.entityPlayer, "$varZalroDexSalvageToolsPercUnit", false);
                    }
                }
            }
            else
            {
                // For any other jumpstart, index 3 gives the same two stone tools as index 2.
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolRepairT0StoneAxe"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolRepairT0StoneAxe"), xui.playerUI.entityPlayer, 1, "", 1, true, 1);
                if (!RebirthUtilities.hasItem(ItemClass.GetItem("meleeToolShovelT0StoneShovel"), xui.playerUI.entityPlayer)) RebirthUtilities.addToPlayerInventory(ItemClass.GetItem("meleeToolShovelT0StoneShovel"), xui.playerUI.entityPlayer, 1, "", 1, true, 1);
            }
        }

        // The quest is added after all item grants, whatever previewIndex is.
        if (quest != "")
        {
            Quest _quest = QuestClass.CreateQuest(quest);
            this.xui.playerUI.entityPlayer.QuestJournal.AddQuest(_quest, true);
        }

        this.xui.playerUI.windowManager.Close(this.windowGroup.ID);
    }

    private void BtnTrader_OnPressed(XUiController _sender, int _mouseButton)
    {
        // With no game event set, the press only closes the window. The player is passed as both
        // arguments of HandleAction.
        if(this.gameevent != "")
        {
            GameEventManager.Current.HandleAction(this.gameevent, this.xui.playerUI.entityPlayer, this.xui.playerUI.entityPlayer);
        }

        this.xui.playerUI.windowManager.Close(this.windowGroup.ID);
    }

    public override bool GetBindingValue(ref string value, string bindingName)
    {
        string bindingKey;
        if ((bindingKey = bindingName) != null)
        {
            if (bindingKey == "windowX")
            {
                value = this.windowX.ToString();
                return true;
            }
            if (bindingKey == "windowY")
            {
                value = this.windowY.ToString();
                return true;
            }
            if (bindingKey == "imageWidth")
            {
                value = this.imageWidth.ToString();
                return true;
            }
            if (bindingKey == "imageHeight")
            {
                value = this.imageHeight.ToString();
                return true;
            }
            if (bindingKey == "descriptionHeight")
            {
                // The description fills whatever remains of 693 after the image; imageHeight 300
                // gives "393", and the default 0 gives "693".
                value = (693 - this.imageHeight).ToString();
                return true;
            }
            if (bindingKey == "traderinfovisible")
            {
                // bool.ToString yields "True" or "False", true only for index 4. ScenarioSkip
                // returning true forces the lower-case "false".
                value = (this.previewIndex == 4).ToString();
                if (RebirthUtilities.ScenarioSkip())
                {
                    value = "false";
                }
                return true;
            }
        }
        // Unknown binding names return false rather than reaching the base class.
        return false;
    }

    /// <summary>
    /// Called once for each attribute of the window's declaration. The integer fields use
    /// int.Parse, which throws on non-numeric text. Unrecognised names go to the base controller.
    /// </summary>
    public override bool ParseAttribute(string _name, string _value, XUiController _parent)
    {
        switch (_name)
        {
            case "windowX": windowX = int.Parse(_value); return true;
            case "windowY": windowY = int.Parse(_value); return true;
            case "imageWidth": imageWidth = int.Parse(_value); return true;
            case "imageHeight": imageHeight = int.Parse(_value); return true;
            case "previewIndex": previewIndex = int.Parse(_value); return true;
            case "quest": quest = _value; return true;
            case "gameevent": gameevent = _value; return true;
            case "items": items = _value; return true;
            case "trader": trader = _value; return true;
        }
        return base.ParseAttribute(_name, _value, _parent);
    }

    public override void OnOpen()
    {
        ((XUiController)btnTrader).ViewComponent.IsVisible = false;

        base.OnOpen();
    }
}
