/*
 * Runs a window that offers the weapons in RebirthVariables.randomWeapons one at a time, shows the
 * chosen one's stats and sells it for casino coins plus a matching genetic blueprint item. OnOpen
 * turns the player's perkBetterBarter level into a discount fraction; Reset rebuilds the combo box
 * from the shared list, and updateItem draws and prices the selected entry and enables the
 * buttons. The combo box index is used directly as a list index, so every list change is followed
 * by Reset, then updateItem. Update polls a shared refresh flag and the expiry countdown; the
 * buttons spend items, change the list and redraw.
 */
using HarmonyLib;
using System;
using UnityEngine;  

/// <summary>
/// Init runs once and wires the children and button handlers; OnOpen runs on each opening and
/// recomputes the discount before drawing, so prices follow the player's current perk level.
/// </summary>
internal class XUiC_RandomItemRebirth : XUiController
{
    /// <summary>
    /// Seconds between the polls in Update; at 0.5 the countdown label and refresh flag are checked
    /// about twice a second.
    /// </summary>
    public float uiTick = 0.5f;
    /// <summary>
    /// Static, so the last poll time is shared by every instance of this window rather than kept
    /// per window.
    /// </summary>
    private static float uiCheck = 1f;
    public XUiV_Label LabelTotal;
    /// <summary>
    /// Discount fraction set in OnOpen; every price is multiplied by (1 - barterPerc), so 0.2 cuts
    /// prices by a fifth.
    /// </summary>
    public float barterPerc = 0.0f;
    public float durabilityThreshold = 0.5f;
    /// <summary>
    /// Final scale on the cash price, after the discount.
    /// </summary>
    public float multiplierCash = 3f;
    /// <summary>
    /// Final scale on the blueprint price, after the discount.
    /// </summary>
    public float multiplierBlueprint = 1.5f;
    /// <summary>
    /// Added per item tier to a base of 1, so tier 2 makes prices 1 + 2 * 0.35 = 1.7 times higher.
    /// </summary>
    public float tierMultiplier = 0.35f;
    /// <summary>
    /// Discount per perkBetterBarter level; level 5 gives 5 * 0.04 = 0.2.
    /// </summary>
    public float barterPercUnit = 0.04f;

    private XUiC_ComboBoxList<string> cbxRandomWeapon;

    public XUiV_Label LabelDescription;
    public XUiV_Panel Panel;

    public XUiV_Label lblNameLabel;
    public XUiV_Label lblName;
    public XUiV_Label lblEntityDamageLabel;
    public XUiV_Label lblEntityDamage;
    public XUiV_Label lblBlockDamageLabel;
    public XUiV_Label lblBlockDamage;
    public XUiV_Label lblRoundsPerMinuteLabel;
    public XUiV_Label lblRoundsPerMinute;
    public XUiV_Label lblAttacksPerMinuteLabel;
    public XUiV_Label lblAttacksPerMinute;
    public XUiV_Label lblDamageFalloffRangeLabel;
    public XUiV_Label lblDamageFalloffRange;
    public XUiV_Label lblStaminaLossLabel;
    public XUiV_Label lblStaminaLoss;
    public XUiV_Label lblMagazineSizeLabel;
    public XUiV_Label lblMagazineSize;
    public XUiV_Label lblDegradationMaxLabel;
    public XUiV_Label lblDegradationMax;
    public XUiV_Label lblModSlotsLabel;
    public XUiV_Label lblModSlots;
    public XUiV_Label lblBonusLabel;
    public XUiV_Label lblBonus;

    public XUiV_Label lblTotalCash;
    public XUiV_Label lblTotalBlueprints;
    public XUiV_Label lblPurchaseCost;
    public XUiV_Label lblRefreshCost;
    public XUiV_Label lblRefreshTime;

    public XUiV_Sprite spriteItemImage;
    public XUiV_Sprite spriteBonusTypeIcon;
    public XUiV_Sprite cashImage;
    public XUiV_Sprite blueprintImage;
    public XUiV_Sprite refreshImage;

    /// <summary>
    /// Set by updateItem when the player lacks enough cash or blueprints for the shown weapon; it
    /// decides whether the purchase button is enabled.
    /// </summary>
    public bool cannotTrade = false;
    /// <summary>The refresh price updateItem last showed, which the refresh button takes.</summary>
    public int costRefresh = 0;

    /// <summary>
    /// Weapon currently shown, or null when the list is empty; the purchase handler reads it.
    /// </summary>
    public ItemValue currentItem = null;

    /// <summary>
    /// Labels and buttons are looked up under the Popup panel's controller, while the sprites are
    /// looked up under this controller itself.
    /// </summary>
    public override void Init()
    {
        base.Init();

        this.Panel = (XUiV_Panel)this.GetChildById("Popup").ViewComponent;
        ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnPurchase")).OnPressed += new XUiEvent_OnPressEventHandler(this.BtnPurchase_OnPressed);
        ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnRefresh")).OnPressed += new XUiEvent_OnPressEventHandler(this.BtnRefresh_OnPressed);
        ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnCancel")).OnPressed += new XUiEvent_OnPressEventHandler(this.BtnCancel_OnPressed);

        this.LabelDescription = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblDescription").ViewComponent;

        this.lblNameLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblNameLabel").ViewComponent;
        this.lblName = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblName").ViewComponent;
        this.lblEntityDamageLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblEntityDamageLabel").ViewComponent;
        this.lblEntityDamage = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblEntityDamage").ViewComponent;
        this.lblBlockDamageLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblBlockDamageLabel").ViewComponent;
        this.lblBlockDamage = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblBlockDamage").ViewComponent;
        this.lblRoundsPerMinuteLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblRoundsPerMinuteLabel").ViewComponent;
        this.lblRoundsPerMinute = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblRoundsPerMinute").ViewComponent;
        this.lblAttacksPerMinuteLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblAttacksPerMinuteLabel").ViewComponent;
        this.lblAttacksPerMinute = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblAttacksPerMinute").ViewComponent;
        this.lblDamageFalloffRangeLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblDamageFalloffRangeLabel").ViewComponent;
        this.lblDamageFalloffRange = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblDamageFalloffRange").ViewComponent;
        this.lblStaminaLossLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblStaminaLossLabel").ViewComponent;
        this.lblStaminaLoss = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblStaminaLoss").ViewComponent;
        this.lblMagazineSizeLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblMagazineSizeLabel").ViewComponent;
        this.lblMagazineSize = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblMagazineSize").ViewComponent;
        this.lblDegradationMaxLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblDegradationMaxLabel").ViewComponent;
        this.lblDegradationMax = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblDegradationMax").ViewComponent;
        this.lblModSlotsLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblModSlotsLabel").ViewComponent;
        this.lblModSlots = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblModSlots").ViewComponent;
        this.lblBonusLabel = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblBonusLabel").ViewComponent;
        this.lblBonus = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblBonus").ViewComponent;

        this.lblTotalCash = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblTotalCash").ViewComponent;
        this.lblTotalBlueprints = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblTotalBlueprints").ViewComponent;
        this.lblPurchaseCost = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblPurchaseCost").ViewComponent;
        this.lblRefreshCost = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblRefreshCost").ViewComponent;
        this.lblRefreshTime = (XUiV_Label)((XUiView)this.Panel).Controller.GetChildById("lblRefreshTime").ViewComponent;

        this.spriteItemImage = (XUiV_Sprite)this.GetChildById("itemImage").ViewComponent;
        this.spriteBonusTypeIcon = (XUiV_Sprite)this.GetChildById("bonusTypeIcon").ViewComponent;

        this.cashImage = (XUiV_Sprite)this.GetChildById("CashImage").ViewComponent;
        this.blueprintImage = (XUiV_Sprite)this.GetChildById("BlueprintImage").ViewComponent;
        this.refreshImage = (XUiV_Sprite)this.GetChildById("RefreshImage").ViewComponent;

        // The as-cast leaves the field null if the child is not a string combo box, and the
        // handler is attached only when it succeeds.
        this.cbxRandomWeapon = this.GetChildById("cbxItem") as XUiC_ComboBoxList<string>;
        if (this.cbxRandomWeapon != null)
        {
            ((XUiC_ComboBox<string>)this.cbxRandomWeapon).OnValueChanged += new XUiC_ComboBox<string>.XUiEvent_ValueChanged(this.cbxRandomWeapon_OnValueChanged);
        }
    }
    /// <summary>
    /// Runs every frame but does its work only once uiTick seconds have passed since the shared
    /// last-poll time.
    /// </summary>
    public override void Update(float _dt)
    {
        base.Update(_dt);
        if (Time.time - XUiC_RandomItemRebirth.uiCheck > uiTick)
        {
            XUiC_RandomItemRebirth.uiCheck = Time.time;

            // Rebuilds the expiry text from the update interval and the time of the last refresh;
            // the text between the hex colour tag and [-] is drawn in that colour.
            lblRefreshTime.Text = Localization.Get("xuiExpiresIn", false) + ": [c98181]" + RebirthUtilities.GetTimeRemainingMS(RebirthVariables.randomWeaponUpdateTick, RebirthVariables.randomWeaponUpdateCheck) + "[-]";
            ((XUiView)lblRefreshTime).isDirty = true;


            // The shared flag is cleared before the rebuild so one raise of it gives exactly one
            // Reset and updateItem.
            if (RebirthVariables.refreshRandomWeapons)
            {
                RebirthVariables.refreshRandomWeapons = false;

                Reset();
                updateItem();
            }
        }
    }
    /// <summary>
    /// Any change of selection redraws the stats and prices for the newly chosen index.
    /// </summary>
    private void cbxRandomWeapon_OnValueChanged(XUiController _sender, string _oldValue, string _newValue)
    {
        updateItem();
    }
    /// <summary>
    /// Draws the selected weapon and its prices, or dashes and blanks when the list is empty, then
    /// always prices the refresh, which depends only on faction tier and discount.
    /// </summary>
    private void updateItem()
    {
        EntityPlayer entityPlayer = base.xui.playerUI.entityPlayer;
        int mlevel = entityPlayer.QuestJournal.GetCurrentFactionTier(1);
        string purchaseItemMessage = Localization.Get("xuiPurchaseItemExchange", false);

        // Cleared first so that an empty list leaves no stale weapon for the purchase handler.
        currentItem = null;


        if (RebirthVariables.randomWeapons.Count > 0)
        {
            // SelectedIndex must be within the list, which holds because Reset runs after every
            // change to it.
            RebirthVariables.RandomWeapon randomWeapon = RebirthVariables.randomWeapons[cbxRandomWeapon.SelectedIndex];
            if (randomWeapon.Weapon != null)
            {

                ItemValue item = randomWeapon.Weapon;
                currentItem = item;

                // These base values are read without the player as entity and with no tags; the
                // melee rows fall back to them when the primary-tagged value is 0.
                int damage = (int)EffectManager.GetValue(PassiveEffects.DamageModifier, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false);
                int damageBlock = (int)EffectManager.GetValue(PassiveEffects.BlockDamageModifier, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false);
                int staminaLossPerSecond = (int)EffectManager.GetValue(PassiveEffects.StaminaLossPerSecond, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false);



                // weapon stats
                if (randomWeapon.Type == RebirthVariables.WeaponType.Melee)
                {
                    this.lblRoundsPerMinuteLabel.IsVisible = false;
                    this.lblRoundsPerMinute.IsVisible = false;
                    this.lblDamageFalloffRangeLabel.IsVisible = false;
                    this.lblDamageFalloffRange.IsVisible = false;
                    this.lblMagazineSizeLabel.IsVisible = false;
                    this.lblMagazineSize.IsVisible = false;


                    this.lblBlockDamageLabel.IsVisible = true;
                    this.lblBlockDamage.IsVisible = true;

                    this.lblAttacksPerMinuteLabel.IsVisible = true;
                    this.lblAttacksPerMinute.IsVisible = true;
                    this.lblStaminaLossLabel.IsVisible = true;
                    this.lblStaminaLoss.IsVisible = true;

                    // Read with the player and a primary or secondary tag, so player effects
                    // apply; the same pattern follows for block damage and stamina loss.
                    int primaryDmg = (int)EffectManager.GetValue(PassiveEffects.DamageModifier, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("primary"), true, true, true, true, true, 1, true, false);
                    int secondaryDmg = (int)EffectManager.GetValue(PassiveEffects.DamageModifier, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("secondary"), true, true, true, true, true, 1, true, false);

                    // Display rule: a primary value of 0 shows the untagged value, equal values
                    // show one number, and otherwise primary 30 and secondary 45 show "30 (45)".
                    if (primaryDmg == 0)
                    {
                        this.lblEntityDamage.Text = $"{damage}";
                    }
                    else
                    {
                        if (primaryDmg == secondaryDmg)
                        {
                            this.lblEntityDamage.Text = $"{primaryDmg}";
                        }
                        else
                        {
                            this.lblEntityDamage.Text = $"{primaryDmg} ({secondaryDmg})";
                        }
                    }
                    this.lblEntityDamage.IsDirty = true;

                    this.lblBlockDamageLabel.IsVisible = true;

                    int primaryDmgBlock = (int)EffectManager.GetValue(PassiveEffects.BlockDamageModifier, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("primary"), true, true, true, true, true, 1, true, false);
                    int secondaryDmgBlock = (int)EffectManager.GetValue(PassiveEffects.BlockDamageModifier, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("secondary"), true, true, true, true, true, 1, true, false);

                    if (primaryDmgBlock == 0)
                    {
                        this.lblBlockDamage.Text = $"{damageBlock}";
                    }
                    else
                    {
                        if (primaryDmgBlock == secondaryDmgBlock)
                        {
                            this.lblBlockDamage.Text = $"{primaryDmgBlock}";
                        }
                        else
                        {
                            this.lblBlockDamage.Text = $"{primaryDmgBlock} ({secondaryDmgBlock})";
                        }
                    }
                    this.lblBlockDamage.IsDirty = true;

                    this.lblAttacksPerMinuteLabel.IsVisible = true;
                    this.lblAttacksPerMinute.Text = $"{(int)EffectManager.GetValue(PassiveEffects.Speed, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                    this.lblAttacksPerMinute.IsDirty = true;

                    this.lblStaminaLossLabel.IsVisible = true;
                    int primaryStaminaLossPerSecond = (int)EffectManager.GetValue(PassiveEffects.StaminaLossPerSecond, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("primary"), true, true, true, true, true, 1, true, false);
                    int secondaryStaminaLossPerSecond = (int)EffectManager.GetValue(PassiveEffects.StaminaLossPerSecond, item, 0.0f, entityPlayer, null, FastTags<TagGroup.Global>.Parse("secondary"), true, true, true, true, true, 1, true, false);

                    if (primaryStaminaLossPerSecond == 0)
                    {
                        this.lblStaminaLoss.Text = $"{staminaLossPerSecond}";
                    }
                    else
                    {
                        if (primaryStaminaLossPerSecond == secondaryStaminaLossPerSecond)
                        {
                            this.lblStaminaLoss.Text = $"{primaryStaminaLossPerSecond}";
                        }
                        else
                        {
                            this.lblStaminaLoss.Text = $"{primaryStaminaLossPerSecond} ({secondaryStaminaLossPerSecond})";
                        }
                    }
                    this.lblStaminaLoss.IsDirty = true;
                }
                else if (randomWeapon.Type == RebirthVariables.WeaponType.Ranged)
                {
                    // Ranged weapons hide the melee rows and show rounds per minute, falloff range
                    // and magazine size instead.
                    this.lblBlockDamageLabel.IsVisible = false;
                    this.lblBlockDamage.IsVisible = false;

                    this.lblAttacksPerMinuteLabel.IsVisible = false;
                    this.lblAttacksPerMinute.IsVisible = false;
                    this.lblStaminaLossLabel.IsVisible = false;
                    this.lblStaminaLoss.IsVisible = false;


                    this.lblRoundsPerMinuteLabel.IsVisible = true;
                    this.lblRoundsPerMinute.IsVisible = true;
                    this.lblDamageFalloffRangeLabel.IsVisible = true;
                    this.lblDamageFalloffRange.IsVisible = true;
                    this.lblMagazineSizeLabel.IsVisible = true;
                    this.lblMagazineSize.IsVisible = true;

                    this.lblEntityDamage.Text = $"{damage}";
                    this.lblEntityDamage.IsDirty = true;

                    this.lblRoundsPerMinuteLabel.IsVisible = true;
                    this.lblRoundsPerMinute.Text = $"{(int)EffectManager.GetValue(PassiveEffects.RoundsPerMinute, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                    this.lblRoundsPerMinute.IsDirty = true;

                    this.lblDamageFalloffRangeLabel.IsVisible = true;
                    this.lblDamageFalloffRange.Text = $"{(int)EffectManager.GetValue(PassiveEffects.MaxRange, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                    this.lblDamageFalloffRange.IsDirty = true;

                    this.lblMagazineSizeLabel.IsVisible = true;
                    this.lblMagazineSize.Text = $"{(int)EffectManager.GetValue(PassiveEffects.MagazineSize, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                    this.lblMagazineSize.IsDirty = true;

                }


                // The weapon name is localized with its item class name as the key.
                this.lblName.Text = Localization.Get(item.ItemClass.Name, false);
                this.lblName.IsDirty = true;

                // degradation and mods
                this.lblDegradationMax.Text = $"{(int)EffectManager.GetValue(PassiveEffects.DegradationMax, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                this.lblDegradationMax.IsDirty = true;

                this.lblModSlots.Text = $"{(int)EffectManager.GetValue(PassiveEffects.ModSlots, item, 0.0f, null, null, default, true, true, true, true, true, 1, true, false)}";
                this.lblModSlots.IsDirty = true;


                // bonus stats
                this.lblBonus.Text = string.Format("{0} [c9c7c7]([-]{1} [e0dcab]{2}[-][c9c7c7])[-]", Localization.Get("xui" + (string)(item.GetMetadata("bonus")), false), Localization.Get("ttLevelFull", false), (int)(item.GetMetadata("level")));
                this.lblBonus.IsDirty = true;

                this.spriteItemImage.SpriteName = "ui_game_symbol_" + item.ItemClass.GetIconName();
                ((XUiView)this.spriteItemImage).IsDirty = true;

                // The bonus icon uses the same bonus metadata string as the label, behind the
                // common sprite prefix.
                this.spriteBonusTypeIcon.SpriteName = "ui_game_symbol_" + (string)(item.GetMetadata("bonus"));
                ((XUiView)this.spriteBonusTypeIcon).IsDirty = true;


                // bonus costs
                this.cannotTrade = false;

                // Price worked example: UseTimes 0.2 leaves 0.8, tier 2 gives barIncrease 1.7, so
                // the base is 0.8 * 100 * 1.7 = 136.
                float percDurabilityLeft = 1f - item.UseTimes;
                float barIncrease = 1f + (RebirthUtilities.GetTier(item.ItemClass) * this.tierMultiplier);

                // With base 136 and barterPerc 0.2: blueprints (int)(0.16 * 136 * 0.8 * 1.5) = 26,
                // cash (int)(9 * 136 * 0.8 * 3) = 2937; the int casts truncate.
                // BtnPurchase_OnPressed repeats these formulas, so both must change together.
                int amountBlueprints = (int)((0.16 * (percDurabilityLeft * 100f * barIncrease)) * (1f - barterPerc) * multiplierBlueprint);
                int amountCash = (int)((9f * (percDurabilityLeft * 100f * barIncrease)) * (1f - barterPerc) * multiplierCash);

                string colorCash = "[ffffff]";
                string colorBP = "[ffffff]";
                // Names the blueprint family for this weapon; it picks both the item counted and
                // spent ("geneticBlueprint" + name) and the icon.
                string blueprintName = RebirthUtilities.GetBlueprint(item.ItemClass);

                int playerCash = RebirthUtilities.numItems(ItemClass.GetItem("casinoCoin"), entityPlayer);
                int playerGeneticBlueprint = RebirthUtilities.numItems(ItemClass.GetItem("geneticBlueprint" + blueprintName), entityPlayer);

                // Each shortfall turns its own amount red, and either one blocks the trade.
                if (playerCash < amountCash)
                {
                    colorCash = "[c79595]"; // red
                    cannotTrade = true;
                }
                if (playerGeneticBlueprint < amountBlueprints)
                {
                    colorBP = "[c79595]"; // red
                    cannotTrade = true;
                }


                this.lblTotalCash.Text = colorCash + amountCash.ToString() + "[-]";
                this.lblTotalBlueprints.Text = colorBP + amountBlueprints.ToString() + "[-]";


                // The purchase button is enabled only when both the cash and blueprint counts
                // cover the price.
                if (cannotTrade)
                {
                    ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnPurchase")).Enabled = false;
                }
                else
                {
                    ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnPurchase")).Enabled = true;
                }


                this.cashImage.spriteName = "ui_game_symbol_oldCash";
                this.blueprintImage.spriteName = "ui_game_symbol_FR_Blueprint" + blueprintName;
                ((XUiView)blueprintImage).isDirty = true;

                this.lblPurchaseCost.Text = Localization.Get("xuiPurchaseItemExchange", false);
            }
        }
        else
        {
            // Empty list: every stat shows a dash, the sprites and cost labels are blanked and
            // purchase is disabled.
            this.lblName.Text = "-";
            this.lblEntityDamage.Text = "-";
            this.lblBlockDamage.Text = "-";
            this.lblAttacksPerMinute.Text = "-";
            this.lblStaminaLoss.Text = "-";
            this.lblRoundsPerMinute.Text = "-";
            this.lblDamageFalloffRange.Text = "-";
            this.lblMagazineSize.Text = "-";
            this.lblDegradationMax.Text = "-";
            this.lblModSlots.Text = "-";
            this.lblBonus.Text = "-";

            this.spriteItemImage.spriteName = "";
            this.spriteBonusTypeIcon.spriteName = "";
            this.cashImage.spriteName = "";
            this.blueprintImage.spriteName = "";

            ((XUiView)this.spriteItemImage).isDirty = true;
            ((XUiView)this.spriteBonusTypeIcon).isDirty = true;
            ((XUiView)this.cashImage).isDirty = true;
            ((XUiView)this.blueprintImage).isDirty = true;

            this.lblTotalCash.Text = "";
            this.lblTotalBlueprints.Text = "";

            ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnPurchase")).Enabled = false;
            this.lblPurchaseCost.Text = Localization.Get("xuiPurchaseItemNothingExchange", false);
        }



        // Refresh pricing runs whether or not a weapon is shown.
        int playerGeneticBlueprintCharisma = RebirthUtilities.numItems(ItemClass.GetItem("geneticBlueprintCharisma"), entityPlayer);
        // Faction tier 1 gives costMulti 1, tier 3 gives (int)2.5 = 2, and tier 0 gives (int)0.25
        // = 0, making the refresh cost 0.
        int costMulti = (int)(1 + ((mlevel - 1) * 0.75));
        // Example with tier 3 and barterPerc 0.2: (int)(15 * 0.8 * 2) = 24 charisma blueprints.
        // Stored so the refresh handler charges the shown amount.
        costRefresh = (int)(15f * (1f - barterPerc) * costMulti);


        // Refresh is allowed only when the player holds at least costRefresh charisma blueprints;
        // otherwise the cost is shown in red and the button disabled.
        if (playerGeneticBlueprintCharisma >= costRefresh)
        {
            ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnRefresh")).Enabled = true;

            this.lblRefreshCost.Text = costRefresh.ToString();
            this.refreshImage.spriteName = "ui_game_symbol_FR_BlueprintCharisma";
            ((XUiView)this.refreshImage).isDirty = true;
        }
        else
        {
            ((XUiC_SimpleButton)((XUiView)this.Panel).Controller.GetChildById("btnRefresh")).Enabled = false;

            this.lblRefreshCost.Text = "[c79595]" + costRefresh.ToString() + "[-]";
            this.refreshImage.spriteName = "ui_game_symbol_FR_BlueprintCharisma";
            ((XUiView)this.refreshImage).isDirty = true;
        }


    }
    /// <summary>
    /// Rebuilds the combo box so its entries match the shared list one to one; it must run before
    /// updateItem after any change to that list.
    /// </summary>
    public void Reset()
    {
        // Cleared first so entries from a longer previous list do not remain.
        this.cbxRandomWeapon.Elements.Clear();

        if (RebirthVariables.randomWeapons.Count > 0)
        {
            // Labels are one-based while SelectedIndex is zero-based, so with three weapons the
            // entries are "1", "2", "3" and choosing "2" selects list index 1.
            for (int i = 1; i < RebirthVariables.randomWeapons.Count + 1; i++)
            {
                this.cbxRandomWeapon.Elements.Add(i.ToString());
            }
            // Selection returns to the first weapon after every rebuild, including after a
            // purchase.
            cbxRandomWeapon.SelectedIndex = 0;
        }
    }



    public override void OnOpen()
    {
        base.OnOpen();
        EntityPlayer entityPlayer = base.xui.playerUI.entityPlayer;

        // This local holds the perk level and hides the field of the same name until it is stored
        // below as a fraction.
        float barterPerc = 0f;
        ProgressionValue calcValue = entityPlayer.Progression.GetProgressionValue("perkBetterBarter");
        if (calcValue != null)
        {
            // Without the perk the level stays 0, so there is no discount.
            barterPerc = RebirthUtilities.GetCalculatedLevel(entityPlayer, calcValue);
        }
        this.barterPerc = barterPerc * barterPercUnit;

        // Shows the discount as a whole percent. For example, 0.2 is shown as "20%". Rounded: in
        // floats 5 * 0.04 lies just below 0.2, and truncating showed "19%".
        this.LabelDescription.Text = Localization.Get("xuiItemsToPurchaseDescription", false).Replace("{0}", Mathf.RoundToInt(this.barterPerc * 100f).ToString() + "%");

        // Reset must come first so the selected index is valid when updateItem reads the list.
        this.Reset();
        this.updateItem();
    }

    /// <summary>
    /// Hides the popup panel, then closes the whole window group this controller belongs to.
    /// </summary>
    private void BtnCancel_OnPressed(XUiController _sender, int _mouseButton)
    {
        ((XUiView)this.Panel).IsVisible = false;
        base.xui.playerUI.windowManager.Close(base.windowGroup.ID);
    }
    /// <summary>
    /// Spends the last shown refresh cost, regenerates the shared weapon list and restarts the
    /// expiry countdown that Update displays.
    /// </summary>
    private void BtnRefresh_OnPressed(XUiController _sender, int _mouseButton)
    {
        EntityPlayer entityPlayer = base.xui.playerUI.entityPlayer;

        RebirthUtilities.useInventoryBagItem(entityPlayer, "geneticBlueprintCharisma", costRefresh);

        RebirthUtilities.RefreshRandomWeapons((EntityPlayerLocal)entityPlayer);
        // Setting the last-refresh time to now makes the countdown start over from the full
        // interval.
        RebirthVariables.randomWeaponUpdateCheck = Time.time;


        // The list was replaced, so the combo box is rebuilt before redrawing.
        this.Reset();
        this.updateItem();
    }

    /// <summary>
    /// Gives the shown weapon to the player and takes its price; it relies on updateItem having set
    /// currentItem and enabled the button only when the player could pay.
    /// </summary>
    private void BtnPurchase_OnPressed(XUiController _sender, int _mouseButton)
    {
        EntityPlayer entityPlayer = base.xui.playerUI.entityPlayer;
        // The active metadata flag is written on the item before it goes into the bag.
        this.currentItem.SetMetadata("active", 1, TypedMetadataValue.TypeTag.Integer);

        RebirthUtilities.addToPlayerBag(this.currentItem, entityPlayer, 1, "", 1, false);

        // The price is computed again here from the same field values rather than read from the
        // labels, so it must match updateItem's formulas.
        float percDurabilityLeft = 1f - this.currentItem.UseTimes;
        float barIncrease = 1f + (RebirthUtilities.GetTier(this.currentItem.ItemClass) * this.tierMultiplier);

        int amountBlueprints = (int)((0.16 * (percDurabilityLeft * 100f * barIncrease)) * (1f - barterPerc) * multiplierBlueprint);
        int amountCash = (int)((9f * (percDurabilityLeft * 100f * barIncrease)) * (1f - barterPerc) * multiplierCash);

        string blueprintName = RebirthUtilities.GetBlueprint(this.currentItem.ItemClass);

        // Cash and the family-specific genetic blueprints are spent after the weapon is added.
        RebirthUtilities.useInventoryBagItem(entityPlayer, "casinoCoin", amountCash);

        RebirthUtilities.useInventoryBagItem(entityPlayer, "geneticBlueprint" + blueprintName, amountBlueprints);



        // Removal uses the current selection, so it must come before Reset, which sets the
        // selection back to 0.
        RebirthVariables.randomWeapons.RemoveAt(cbxRandomWeapon.SelectedIndex);

        this.Reset();
        this.updateItem();
    }




    /// <summary>
    /// Closes the dialog window as well if it is registered and open, before the base close runs.
    /// </summary>
    public override void OnClose()
    {
        if (base.xui.playerUI.windowManager.HasWindow("dialog") && base.xui.playerUI.windowManager.IsWindowOpen("dialog"))
        {
            base.xui.playerUI.windowManager.Close("dialog");
        }
        base.OnClose();
    }
}
