/*
 * Shows a popup where the player, while an NPC is set, picks one of five resistance auras, sees
 * its price in casino coins and matching zombie remains, and trades them for a resistance mod.
 * Init wires the popup, sprites, labels and the aura combo box. OnOpen and each combo change call
 * changeValue, which sets the images, writes the colored prices into the labels and enables
 * confirm only when the player holds both amounts. BtnConfirm_OnPressed reads the prices back out
 * of those labels, so it relies on changeValue having run for the current index.
 */
using System;
using UnityEngine;

internal class XUiC_ImmunityModsRebirth : XUiController
{

	/// <summary>
	/// Seconds between updates of uiCheck in Update; 0.5 allows at most two per second.
	/// </summary>
	public float uiTick = 0.5f;

	public float barterPerc = 0f;

	/// <summary>
	/// Static, so the last check time is shared by every instance of this controller.
	/// </summary>
	private static float uiCheck;

	/// <summary>
	/// The position of each element added in Init is the index that changeValue and
	/// BtnConfirm_OnPressed map to a tier, its prices and its reward.
	/// </summary>
	private XUiC_ComboBoxList<string> cbxTargetAuraType;

	public XUiC_ComboBoxInt combo9mm;

	public XUiC_ComboBoxInt combo762;

	public XUiC_ComboBoxInt combo44;

	public XUiC_ComboBoxInt comboShell;

	public XUiV_Label Resource;

	public XUiV_Label ResourceMultiplier;

	public XUiV_Label GatherType;

	public XUiV_Label LabelDescription;

	public XUiV_Label LabelTotalCash;

	public XUiV_Label LabelTotalRemains;

	public XUiV_Panel Panel;

	public XUiV_Sprite spriteAuraImage;

	public XUiV_Sprite spriteRemainsImage;

	public override void Init()
	{
		base.Init();
		// Popup holds the confirm and cancel buttons and the description and price labels, so
		// those are looked up through its controller.
		this.Panel = (XUiV_Panel)base.GetChildById("Popup").ViewComponent;
        this.Panel.Controller.GetChildById("btnCancel").OnPressed += this.BtnCancel_OnPressed;
        this.Panel.Controller.GetChildById("btnConfirm").OnPressed += this.BtnConfirm_OnPressed;
        this.spriteAuraImage = (XUiV_Sprite)base.GetChildById("AuraImage").ViewComponent;
        this.spriteRemainsImage = (XUiV_Sprite)base.GetChildById("RemainsImage").ViewComponent;
        this.LabelDescription = (XUiV_Label)this.Panel.Controller.GetChildById("lblDescription").ViewComponent;
        this.LabelTotalCash = (XUiV_Label)this.Panel.Controller.GetChildById("lblTotalCash").ViewComponent;
        this.LabelTotalRemains = (XUiV_Label)this.Panel.Controller.GetChildById("lblTotalRemains").ViewComponent;
        this.cbxTargetAuraType = (base.GetChildById("cbxAuraType") as XUiC_ComboBoxList<string>);
		if (this.cbxTargetAuraType != null)
		{
			// Added in this order so that index 0 is fire and index 4 is fire-shock-explosion,
			// matching the branches in changeValue and BtnConfirm_OnPressed.
			this.cbxTargetAuraType.Elements.Add(Localization.Get("ttFire", false));
			this.cbxTargetAuraType.Elements.Add(Localization.Get("ttShock", false));
			this.cbxTargetAuraType.Elements.Add(Localization.Get("ttExplosion", false));
			this.cbxTargetAuraType.Elements.Add(Localization.Get("ttFireShock", false));
			this.cbxTargetAuraType.Elements.Add(Localization.Get("ttFireShockExplosion", false));
			((XUiC_ComboBox<string>)this.cbxTargetAuraType).OnValueChanged += this.cbxTargetAuraType_OnValueChanged;
        }
	}

    /// <summary>
    /// The index picks the tier; for example, index 1 asks for 12500 coins and 200 shock remains.
    /// The method counts what the player holds, marks each short price with c79595, and enables
    /// confirm only when neither price is short.
    /// </summary>
    private void changeValue(EntityPlayer player, int index)
    {
        string itemRemains = "";
        string itemImmunity = "";
        string itemRemainsCost = "";
        string totalCashX = "0";
        string totalRemainsX = "0";

        if(index == 0) // FIRE
        {
            itemRemains = "FireResistAura";
            itemImmunity = "ZombieRemainsFire";
            itemRemainsCost = "ZalroDexZombieRemainsFire";
            totalCashX = "10000";
            totalRemainsX = "150";
        }
        else if(index == 1) // SHOCK
        {
            itemRemains = "ShockResistAura";
            itemImmunity = "ZombieRemainsShock";
            itemRemainsCost = "ZalroDexZombieRemainsShock";
            totalCashX = "12500";
            totalRemainsX = "200";
        }
        else if(index == 2) // SMOKE
        {
            itemRemains = "SmokeResistAura";
            itemImmunity = "ZombieRemainsSmoke";
            itemRemainsCost = "ZalroDexZombieRemainsSmoke";
            totalCashX = "15000";
            totalRemainsX = "250";
        }
        else if(index == 3) // FIRE-SHOCK
        {
            itemRemains = "FireShockResistAura";
            itemImmunity = "ZombieRemainsFireShock";
            itemRemainsCost = "ZalroDexZombieRemainsFireShock";
            totalCashX = "20000";
            totalRemainsX = "150";
        }
        else if(index == 4) // FIRE-SHOCK-EXPLOSION
        {
            itemRemains = "FireShockSmokeResistAura";
            itemImmunity = "ZombieRemainsFireShockSmoke";
            itemRemainsCost = "ZalroDexZombieRemainsFireShockSmoke";
            totalCashX = "30000";
            totalRemainsX = "200";
        }

        // Verify if player has items needs
        var totalCash1 = RebirthUtilities.numItems(ItemClass.GetItem("casinoCoin"), player);
        // Counts the remains item that matches the tier, not the one shown in the image.
        var totalRemains1 = RebirthUtilities.numItems(ItemClass.GetItem(itemRemainsCost), player);

        string strColor1 = "ffffff";
        string strColor2 = "ffffff";
        bool isException = false;
        // Example: holding 9000 coins for fire (price 10000) colors the cash price c79595 and sets
        // isException, which disables btnConfirm below even when the remains are enough.
        if(totalCash1 < int.Parse(totalCashX)) { strColor1= "c79595"; isException = true; }
        if(totalRemains1 < int.Parse(totalRemainsX)) { strColor2 = "c79595"; isException = true; }

        // Set colors and values on the button itself
        this.spriteAuraImage.SpriteName = "ui_game_symbol_" + itemRemains;
        this.spriteRemainsImage.SpriteName = "ui_game_symbol_" + itemImmunity;
        // The labels use [rrggbb]text[-] color markup. BtnConfirm_OnPressed strips this markup to
        // recover the number, so this format must stay in step with that parsing.
        string strCost1 = "[" + strColor1 + "]" + totalCashX + "[-]";
        string strCost2 = "[" + strColor2 + "]" + totalRemainsX + "[-]";
        this.LabelTotalCash.Text = strCost1;
        this.LabelTotalRemains.Text = strCost2;

        // Set button enable
        if (isException) 
            this.Panel.Controller.GetChildById("btnConfirm").Enabled = false;
        else
            this.Panel.Controller.GetChildById("btnConfirm").Enabled = true;
    }
    
	private void cbxTargetAuraType_OnValueChanged(XUiController _sender, string _oldValue, string _newValue)
	{
        EntityPlayer ep = base.xui.playerUI.entityPlayer;
        // The tier comes from the combo's current index, not from _newValue, so the label text
        // passed in does not choose the tier.
        int index = this.cbxTargetAuraType.currentIndex;
        this.changeValue(ep, index);
	}

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // Only stores the time once more than uiTick seconds have passed; nothing else runs on the
        // tick.
        if (Time.time - uiCheck > uiTick)
        {
            uiCheck = Time.time;
        }
    }

	public override void OnOpen()
	{
        EntityPlayer ep = base.xui.playerUI.entityPlayer;

        // Only open while an NPC is set
        int buffCheckUse = 0;
        // When the CurrentNPC buff variable is absent or 0, the method returns before base.OnOpen,
        // and the panel is left as it was.
        if (ep.Buffs.HasCustomVar("CurrentNPC"))
        {
            buffCheckUse = (int)ep.Buffs.GetCustomVar("CurrentNPC");
        }
        if (buffCheckUse == 0) { return; }

        // Reset combo selection and changes values
        this.cbxTargetAuraType.SelectedIndex = 0;

        // Call method to fill values
        this.changeValue(ep, 0);

        // Open the window
        this.Panel.IsVisible = true;
        // base.OnOpen runs only after the selection, prices and panel visibility are set.
        base.OnOpen();
	}

	private void BtnConfirm_OnPressed(XUiController _sender, int _mouseButton)
	{
		// Check player, remove items and add to backpack
        EntityPlayer ep = base.xui.playerUI.entityPlayer;
        // This index must match the one changeValue last priced, because the amounts come from the
        // labels it wrote.
        int index = this.cbxTargetAuraType.currentIndex;

        // Set parameters
        string itemRemainsCostReceived = "";
        string itemRemainsCost = "";
        if (index == 0) // FIRE
        {
            itemRemainsCostReceived = "ZalroDexModFireResist";
            itemRemainsCost = "ZalroDexZombieRemainsFire";
        }
        else if (index == 1) // SHOCK
        {
            itemRemainsCostReceived = "ZalroDexModShockResist";
            itemRemainsCost = "ZalroDexZombieRemainsShock";
        }
        else if (index == 2) // SMOKE
        {
            itemRemainsCostReceived = "ZalroDexModSmokeResist";
            itemRemainsCost = "ZalroDexZombieRemainsSmoke";
        }
        else if (index == 3) // FIRE-SHOCK
        {
            itemRemainsCostReceived = "ZalroDexModFireShockResist";
            itemRemainsCost = "ZalroDexZombieRemainsFireShock";
        }
        else if (index == 4) // FIRE-SHOCK-EXPLOSION
        {
            itemRemainsCostReceived = "ZalroDexModFireShockSmokeResist";
            itemRemainsCost = "ZalroDexZombieRemainsFireShockSmoke";
        }

        // Get values and remove items
        string totalCash = LabelTotalCash.Text.Replace("[-]", "").Replace("[ffffff]", "").Replace("[]", "c79595");
        string totalRemains = LabelTotalRemains.Text.Replace("[-]", "").Replace("[ffffff]", "").Replace("[]", "c79595");

        // Coins and remains are taken first, then one mod is added to the bag, then the window
        // group closes.
        RebirthUtilities.useInventoryBagItem(ep, "casinoCoin", Int32.Parse(totalCash));
        RebirthUtilities.useInventoryBagItem(ep, itemRemainsCost, Int32.Parse(totalRemains));

        // Give the mod to the player
        ItemValue item = ItemClass.GetItem(itemRemainsCostReceived);
        RebirthUtilities.addToPlayerBag(item, ep, 1, "", 1, false);

        // Close interface
        base.xui.playerUI.windowManager.Close(windowGroup.ID);
    }

	private void BtnCancel_OnPressed(XUiController _sender, int _mouseButton)
	{
		this.Panel.IsVisible = false;
        // Hides the popup before it closes the window group.
        base.xui.playerUI.windowManager.Close(windowGroup.ID);
    }
		
	public override void OnClose()
	{
		// Close form dialog window
		if (base.xui.playerUI.windowManager.HasWindow("dialog") && base.xui.playerUI.windowManager.IsWindowOpen("dialog"))
		{
			base.xui.playerUI.windowManager.Close("dialog");
		}
		// Call bas method
		base.OnClose();
	}		
}
