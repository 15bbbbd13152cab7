/*
 * Tests for the mod's XUi window controllers. Each test first seeds shared game data such as
 * localization texts, quests, entity classes, items and RebirthVariables. It then loads the UI
 * with TestUI.Load, opens a window through the GUIWindowManager, presses child controls or calls
 * Update, and reads the bound text through TestUI.Text. Much of this data is static and carries
 * over between tests. Tests that change the clock, paths, hires or offer lists restore them in
 * finally blocks. Steps that draw random values run inside TestUI.OwnRandom.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class XUiControllerTests
{
	/// <summary>
	/// Opening the window shows one of the two localized tips. An assigned TipTitle appears after
	/// Update, with empty tip text. Pressing the clickable area closes the window, fires CloseEvent
	/// once and then clears it.
	/// </summary>
	[Fact]
	public void Permadeath_ShowsATipBindsAndClosesOnClick()
	{
		// These two keys end in 1 and 2. The set check below expects exactly their texts to appear
		// across repeated openings.
		Localization.texts["infoZalroDexPermadeath1"] = "Tip one";
		Localization.texts["infoZalroDexPermadeath2"] = "Tip two";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		var window = (XUiC_PermadeathRebirth)TestUI.Window(xui, "PermadeathRebirth");

		var seen = new HashSet<string>();
		TestUI.OwnRandom(() =>
		{
			// Each opening picks a tip again, so the window is closed before it is reopened.
			// Twenty openings give both tips a chance to appear. The HashSet comparison fails if
			// either tip never shows or if any other text appears.
			for (int i = 0; i < 20; i++)
			{
				windows.Open("PermadeathRebirth", true);
				seen.Add(TestUI.Text(window, "descriptionText"));
				windows.Close("PermadeathRebirth");
			}
		});
		Assert.Equal(new HashSet<string> { "Tip one", "Tip two" }, seen);

		windows.Open("PermadeathRebirth", true);
		window.TipTitle = "You died";
		// TipTitle only reaches the tipTitle binding after an Update. The tipText binding stays
		// empty.
		window.Update(0.1f);
		Assert.Equal("You died", TestUI.Text(window, "tipTitle"));
		Assert.Equal("", TestUI.Text(window, "tipText"));

		int closeEvents = 0;
		// A fresh event with a counting handler shows that the press raises CloseEvent exactly
		// once. The Null check after it shows that the window drops the event once it has fired.
		window.CloseEvent = new ToolTipEvent();
		window.CloseEvent.Event += () => closeEvents++;
		window.GetChildById("clickable").Pressed(0);
		Assert.False(windows.IsWindowOpen("PermadeathRebirth"));
		Assert.Equal(1, closeEvents);
		Assert.Null(window.CloseEvent);
	}

	/// <summary>
	/// The custom variable $varZalroDexQuestNumber selects the offered quest: 1 gives the nanos
	/// quest and 3 gives the coop quest. Nothing is offered until CurrentNPC names a spawned NPC.
	/// Opening with an NPC resets the variable to 0. Confirm adds the quest and closes both this
	/// window and the dialog. Cancel adds nothing and hides the Popup.
	/// </summary>
	[Fact]
	public void OfferQuestPopup_OffersTheNumberedQuest()
	{
		QuestClass.s_Quests["quest_ZalroDexEventNanos"] = new QuestClass { ID = "quest_ZalroDexEventNanos", Name = "Nanos", Offer = "Find the nanos" };
		QuestClass.s_Quests["quest_ZalroDexMissionChickenCoop"] = new QuestClass { ID = "quest_ZalroDexMissionChickenCoop", Name = "Coop", Offer = "Build a coop" };
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		var window = TestUI.Window(xui, "OfferQuestRebirth");
		// The dialog window is registered here only so that the test can check that confirming the
		// offer also closes it.
		windows.Add("dialog", new GUIWindow());

		// No NPC to talk to: the offer stays empty.
		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 1f);
		windows.Open("OfferQuestRebirth", true);
		Assert.Equal("", TestUI.Text(window, "questName"));
		windows.Close("OfferQuestRebirth");

		// CurrentNPC holds the entity id as a float, so 50f points at the NPC spawned with id 50.
		GameManager.Instance.World.Spawn<EntityNPC>(50);
		player.Buffs.SetCustomVar("CurrentNPC", 50f);
		windows.Open("OfferQuestRebirth", true);
		// The dialog is open beneath the offer, as during an NPC conversation.
		windows.Open("dialog", false, false, false);
		Assert.Equal("Nanos", TestUI.Text(window, "questName"));
		Assert.Equal("Find the nanos", TestUI.Text(window, "questOffer"));
		// The number has already been consumed when the window opened. It reads 0 even before the
		// quest is confirmed.
		Assert.Equal(0f, player.Buffs.GetCustomVar("$varZalroDexQuestNumber"));
		window.GetChildById("btnConfirm").Pressed(0);
		Assert.Equal("quest_ZalroDexEventNanos", Assert.Single(player.QuestJournal.quests).ID);
		Assert.False(windows.IsWindowOpen("OfferQuestRebirth"));
		Assert.False(windows.IsWindowOpen("dialog"));

		// CurrentNPC is still 50 from above, so only the quest number changes here.
		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 3f);
		windows.Open("OfferQuestRebirth", true);
		Assert.Equal("Build a coop", TestUI.Text(window, "questOffer"));
		window.GetChildById("btnCancel").Pressed(0);
		Assert.Single(player.QuestJournal.quests);
		// Cancel hides the Popup view, closes the window and leaves the journal holding only the
		// earlier quest.
		Assert.False(window.GetChildById("Popup").ViewComponent.IsVisible);
		Assert.False(windows.IsWindowOpen("OfferQuestRebirth"));

		// The next offer shows again.
		player.Buffs.SetCustomVar("$varZalroDexQuestNumber", 1f);
		windows.Open("OfferQuestRebirth", true);
		Assert.True(window.GetChildById("Popup").ViewComponent.IsVisible);
	}

	/// <summary>
	/// The version label joins a colour-tagged REBIRTH prefix, the mod version "2.1 / " and the
	/// game's long version string. The Discord button is checked through the last URL recorded in
	/// Application.OpenedURLs.
	/// </summary>
	[Fact]
	public void MainMenu_ShowsTheVersionAndOpensDiscord()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		var version = xui.playerUI.nguiWindowManager.GetWindow(EnumNGUIWindow.Version).GetComponent<UILabel>();
		Assert.Equal("[bf9ad9]REBIRTH[-] 2.1 / " + Constants.cVersionInformation.LongString, version.text);

		var menu = TestUI.Window(xui, "mainMenu");
		menu.GetChildById("btnRebirthDiscord").Pressed(0);
		Assert.Equal("https://community.example/discord", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
	}

	/// <summary>
	/// The autoRun label is off-screen at y -10000 and empty unless the player is attached to a
	/// vehicle and autoRun is nonzero. Trace: truck with autoRun 1 gives "Cruise" at y 50. Turning
	/// the minimap on and setting autoRun to 2 gives "Cruise fast" in the second colour at y 300.
	/// The bicycle with the minimap on gives y 250. Setting autoRun to 0 hides the label again,
	/// even while still attached.
	/// </summary>
	[Fact]
	public void VehicleHud_ShowsTheCruiseModeWhileDriving()
	{
		Localization.texts["ttCruiseNormal"] = "Cruise";
		Localization.texts["ttCruiseFast"] = "Cruise fast";
		// Ids 9301 and 9302 let the vehicles below resolve their class names through
		// EntityClass.list.
		EntityClass.list.Add(9301, new EntityClass { entityClassName = "vehicle4x4Truck" });
		EntityClass.list.Add(9302, new EntityClass { entityClassName = "vehicleBicycle" });
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		xui.playerUI.windowManager.Open("vehicleHUD", false);
		XUiController hud = TestUI.Window(xui, "vehicleHUD");
		var label = (XUiV_Label)hud.GetChildById("autoRun").ViewComponent;
		(string, string, Vector2i) Shown()
		{
			hud.Update(0.1f);
			return (label.Text, label.Attributes["color"], label.Position);
		}

		RebirthVariables.autoRun = 1f;
		Assert.Equal(("", "242, 236, 167, 128", new Vector2i(0, -10000)), Shown());
		player.AttachedToEntity = new EntityVehicle { entityClass = 9301 };
		Assert.Equal(("Cruise", "242, 236, 167, 128", new Vector2i(0, 50)), Shown());
		Settings.MinimapSettings.Enabled = true;
		RebirthVariables.autoRun = 2f;
		Assert.Equal(("Cruise fast", "86, 145, 78, 128", new Vector2i(0, 300)), Shown());
		player.AttachedToEntity = new EntityVehicle { entityClass = 9302 };
		Assert.Equal(new Vector2i(0, 250), Shown().Item3);
		RebirthVariables.autoRun = 0f;
		Settings.MinimapSettings.Enabled = false;
		Assert.Equal(("", "242, 236, 167, 128", new Vector2i(0, -10000)), Shown());
	}

	/// <summary>
	/// Writes Menu00.jpg to Menu80.jpg, 81 files, into the mod's Backgrounds folder under the given
	/// Mods directory. Each file's content is the prefix followed by its index, so decoding a
	/// texture's encoded bytes as UTF-8 tells which file, and which Mods folder, was loaded.
	/// </summary>
	static void WriteBackgrounds(string _modsDir, string _prefix)
	{
		string dir = Path.Combine(_modsDir, "zzz_REBIRTH__Utils", "Resources", "Backgrounds");
		Directory.CreateDirectory(dir);
		for (int i = 0; i < 81; i++)
		{
			File.WriteAllText(Path.Combine(dir, "Menu" + i.ToString("00") + ".jpg"), _prefix + i);
		}
	}

	/// <summary>
	/// The user data folder and the game data path both point into a temporary root. This makes the
	/// picture search read only the files written here.
	/// </summary>
	[Fact]
	public void MainMenuBackground_ShowsEachPictureOnceAndChangesEvery20Seconds()
	{
		// A GUID in the folder name keeps each run's files apart. The finally block deletes the
		// whole tree.
		string root = Path.Combine(Path.GetTempPath(), "MenuBackgrounds" + System.Guid.NewGuid().ToString("N"));
		(string userDir, string dataPath, float time) = (GameIO.UserGameDataDir, Application.dataPath, Time.time);
		GameIO.UserGameDataDir = Path.Combine(root, "User");
		// Game_Data sits under root/Game, so the Mods folder written later at root/Game/Mods is
		// its sibling.
		Application.dataPath = Path.Combine(root, "Game", "Game_Data");
		WriteBackgrounds(Path.Combine(GameIO.UserGameDataDir, "Mods"), "user");
		XUi xui = TestUI.Load(out _);
		XUiController window = TestUI.Window(xui, "menuBackground");
		var background = (XUiV_Texture)window.GetChildById("menuBG").ViewComponent;
		string Shown() => System.Text.Encoding.UTF8.GetString(background.Texture.encodedImage);
		try
		{
			TestUI.OwnRandom(() =>
			{
				// The check time starts at the current time. The 0.1-second update right after
				// opening must therefore keep the same picture, while each 21-second step passes
				// the 20-second interval named in the test.
				RebirthVariables.menuBackgroundCheck = Time.time;
				xui.playerUI.windowManager.Open("menuBackground", true);
				var shown = new List<string> { Shown() };
				window.Update(0.1f);
				Assert.Equal(shown[0], Shown());
				for (int i = 1; i < 81; i++)
				{
					Time.time += 21f;
					window.Update(0.1f);
					shown.Add(Shown());
				}
				// Eighty-one changes showing 81 distinct files means each picture appeared exactly
				// once, and all of them came from the user Mods folder.
				Assert.Equal(81, shown.Distinct().Count());
				Assert.All(shown, s => Assert.StartsWith("user", s));

				// Once files exist under the game's own Mods folder, the next change shows one of
				// them.
				WriteBackgrounds(Path.Combine(root, "Game", "Mods"), "install");
				Time.time += 21f;
				window.Update(0.1f);
				Assert.StartsWith("install", Shown());
			});
		}
		finally
		{
			(GameIO.UserGameDataDir, Application.dataPath, Time.time) = (userDir, dataPath, time);
			Directory.Delete(root, true);
		}
	}

	/// <summary>
	/// Each marker is added to the shared NavObjectManager list, which the map's toggle buttons
	/// walk.
	/// </summary>
	static NavObject Marker(string _class)
	{
		var marker = new NavObject { NavObjectClass = new NavObjectClass { NavObjectClassName = _class } };
		NavObjectManager.Instance.NavObjectList.Add(marker);
		return marker;
	}

	/// <summary>
	/// Without the purge scenario the clip is 712 high at y -49 with clip offset "0,-356". The
	/// purge layout shrinks it to 670 at y -91 with "0,-335" and shows the legend. In both layouts
	/// the offset is half the height, and the 42-pixel drop in height matches the 42-pixel shift in
	/// y. Border and background heights stay at 712 and 780.
	/// </summary>
	[Fact]
	public void MapArea_PurgeLayoutAndMarkerToggles()
	{
		RebirthVariables.customScenario = "none";
		XUi xui = TestUI.Load(out _);
		NavObject tier1 = Marker("discovered_waypoint_1");
		NavObject tier1Too = Marker("discovered_waypoint_1");
		NavObject purged = Marker("purge_waypoint");
		// A marker with no NavObjectClass stays in the list while the toggles run.
		NavObjectManager.Instance.NavObjectList.Add(new NavObject());
		xui.playerUI.windowManager.Open("mapArea", true);
		XUiController map = xui.GetWindow("mapAreaView").Controller;
		XUiView clip = map.GetChildById("mapClip").ViewComponent;

		map.Update(0.1f);
		Assert.Equal(("712", new Vector2i(0, -49), "0,-356", false), (clip.Attributes["height"], clip.Position, clip.Attributes["clip"], map.GetChildById("purgeLegend").ViewComponent.IsVisible));
		RebirthVariables.customScenario = "purge";
		map.Update(0.1f);
		// The scenario is reset before the asserts. The purge layout stays visible because no
		// Update runs in between.
		RebirthVariables.customScenario = "none";
		Assert.Equal(("670", new Vector2i(0, -91), "0,-335", true), (clip.Attributes["height"], clip.Position, clip.Attributes["clip"], map.GetChildById("purgeLegend").ViewComponent.IsVisible));
		Assert.Equal(("712", "780"), (map.GetChildById("mapBorder").ViewComponent.Attributes["height"], map.GetChildById("mapBackground").ViewComponent.Attributes["height"]));

		// The tier1 toggle hides both discovered_waypoint_1 markers on the compass and leaves the
		// purge marker alone. A second press shows them again, while the purged toggle hides only
		// the purge marker.
		map.GetChildById("tier1Icon").Pressed(0);
		Assert.Equal((true, true, false), (tier1.hiddenOnCompass, tier1Too.hiddenOnCompass, purged.hiddenOnCompass));
		map.GetChildById("purgedIcon").Pressed(0);
		map.GetChildById("tier1Icon").Pressed(0);
		Assert.Equal((false, false, true), (tier1.hiddenOnCompass, tier1Too.hiddenOnCompass, purged.hiddenOnCompass));
		map.GetChildById("purgedIcon").Pressed(0);
		// purgeIconToggle is static, so the last press puts it back to false for later tests.
		Assert.False(XUiC_MapAreaRebirth.purgeIconToggle);
	}

	/// <summary>
	/// Adds one stack of the named item to the player's bag. TestWorld.Item supplies the item id.
	/// </summary>
	internal static void Carry(EntityPlayerLocal _player, string _item, int _count)
	{
		_player.bag.AddItem(new ItemStack(new ItemValue(TestWorld.Item(_item).Id), _count));
	}

	/// <summary>
	/// Nothing is shown until CurrentNPC is set. With an NPC there are five aura types. The labels
	/// show the price of the selected mod, coloured by whether the player can pay. Fire costs 10000
	/// coins and 150 fire remains, so the 10500 coins carried in two stacks leave 500 after the
	/// trade. Shock costs 12500 coins and 200 remains, which the player lacks, so confirm is
	/// disabled and pressing it keeps the window open.
	/// </summary>
	[Fact]
	public void ImmunityMods_TradesCoinsAndRemainsForAResistMod()
	{
		Localization.texts["ttShock"] = "Shock";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		XUiController window = TestUI.Window(xui, "ImmunityModsRebirth");
		var auraType = (XUiC_ComboBoxList<string>)window.GetChildById("cbxAuraType");
		XUiController confirm = window.GetChildById("btnConfirm");
		// These calls register the fire mod and the shock remains in the item table so the combo
		// box can resolve them. The player carries none of them.
		TestWorld.Item("ZalroDexModFireResist");
		TestWorld.Item("ZalroDexZombieRemainsShock");
		Carry(player, "casinoCoin", 10000);
		Carry(player, "casinoCoin", 500);
		Carry(player, "ZalroDexZombieRemainsFire", 150);

		windows.Open("ImmunityModsRebirth", true);
		Assert.Equal("", TestUI.Text(window, "lblTotalCash"));
		windows.Close("ImmunityModsRebirth");

		player.Buffs.SetCustomVar("CurrentNPC", 42f);
		windows.Open("ImmunityModsRebirth", true);
		Assert.Equal(5, auraType.Elements.Count);
		Assert.Equal(("[ffffff]10000[-]", "[ffffff]150[-]", "ui_game_symbol_FireResistAura", true), (TestUI.Text(window, "lblTotalCash"), TestUI.Text(window, "lblTotalRemains"), ((XUiV_Sprite)window.GetChildById("AuraImage").ViewComponent).SpriteName, confirm.Enabled));

		auraType.ChangeIndex(1);
		Assert.Equal(("Shock", "[c79595]12500[-]", "[c79595]200[-]", false), (auraType.Value, TestUI.Text(window, "lblTotalCash"), TestUI.Text(window, "lblTotalRemains"), confirm.Enabled));
		confirm.Pressed(0);
		Assert.True(windows.IsWindowOpen("ImmunityModsRebirth"));

		// ChangeIndex(-1) steps back from Shock to the fire aura before confirming.
		auraType.ChangeIndex(-1);
		confirm.Pressed(0);
		Assert.False(windows.IsWindowOpen("ImmunityModsRebirth"));
		Assert.Equal((500, 0, 1), (RebirthUtilities.numItems(ItemClass.GetItem("casinoCoin"), player), RebirthUtilities.numItems(ItemClass.GetItem("ZalroDexZombieRemainsFire"), player), RebirthUtilities.numItems(ItemClass.GetItem("ZalroDexModFireResist"), player)));
	}

	/// <summary>
	/// The window places itself at windowX and windowY. With imageHeight 300 and previewIndex 4,
	/// the description height is 393 and trader info is visible. The items string holds entries
	/// split by '~', each with a name, a count and an optional quality. The quest goes to the
	/// journal. Preview index 2 also grants the stone tools, and index 3 with the
	/// classbookessentials jumpstart grants the iron tools and the class book and raises
	/// ZalroDexMiningTools to 50. The trader button runs the window's game event.
	/// </summary>
	[Fact]
	public void PreviewInformation_GrantsKitQuestAndEvent()
	{
		RebirthVariables.customScenario = "none";
		QuestClass.s_Quests["quest_BasicSurvival1"] = new QuestClass { ID = "quest_BasicSurvival1" };
		GameEventManager.Current = new GameEventManager();
		GameEventManager.Current.GameEventSequences.Add("game_trader_intro");
		// HasQuality is set so that the pistol's quality field and the iron tool qualities apply
		// to the granted items.
		TestWorld.Item("gunHandgunT1Pistol").HasQuality = true;
		foreach (string tool in new[] { "meleeToolRepairT0StoneAxe", "meleeToolShovelT0StoneShovel", "meleeToolAxeT1IronFireaxe", "meleeToolPickT1IronPickaxe", "meleeToolShovelT1IronShovel", "meleeToolSalvageT1Wrench" })
		{
			TestWorld.Item(tool).HasQuality = true;
		}
		TestWorld.Item("ZalroDexClassBookGeneric");
		TestWorld.Item("foodCanChili");
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		var window = (XUiC_PreviewInformationWindowRebirth)TestUI.Window(xui, "PreviewInformationRebirth");
		int Count(string _item) => RebirthUtilities.numItems(ItemClass.GetItem(_item), player);

		windows.Open("PreviewInformationRebirth", true);
		(window.windowX, window.windowY, window.imageHeight, window.previewIndex) = (40, 60, 300, 4);
		// IsDirty makes the next Update recompute the layout from the fields just assigned.
		window.IsDirty = true;
		window.Update(0.1f);
		Assert.Equal((new Vector2i(40, 60), "393", true), (window.ViewComponent.Position, window.GetChildById("descriptionText").ViewComponent.Attributes["height"], window.GetChildById("traderInfo").ViewComponent.IsVisible));
		(window.items, window.quest, window.previewIndex) = ("foodCanChili,3~gunHandgunT1Pistol,1,4", "quest_BasicSurvival1", 2);
		window.GetChildById("btnOk").Pressed(0);
		Assert.False(windows.IsWindowOpen("PreviewInformationRebirth"));
		Assert.Equal((3, 1, 1, 1), (Count("foodCanChili"), Count("gunHandgunT1Pistol"), Count("meleeToolRepairT0StoneAxe"), Count("meleeToolShovelT0StoneShovel")));
		Assert.Equal(4, player.inventory.items.First(s => s != null && s.itemValue.ItemClass?.Name == "gunHandgunT1Pistol").itemValue.Quality);
		Assert.Equal("quest_BasicSurvival1", Assert.Single(player.QuestJournal.quests).ID);

		windows.Open("PreviewInformationRebirth", true);
		(window.items, window.quest, window.previewIndex) = ("", "", 3);
		RebirthVariables.customJumpstart = "classbookessentials";
		player.Progression.SetLevel("ZalroDexMiningTools", 20);
		window.GetChildById("btnOk").Pressed(0);
		// The jumpstart value only matters during the press, so it is reset at once for other
		// tests.
		RebirthVariables.customJumpstart = "none";
		Assert.Equal((1, 1, 1, 1), (Count("meleeToolRepairT0StoneAxe"), Count("ZalroDexClassBookGeneric"), Count("meleeToolAxeT1IronFireaxe"), Count("meleeToolSalvageT1Wrench")));
		// The fireaxe is searched in both the toolbelt and the bag, and it carries quality 2.
		Assert.Equal(2, player.inventory.items.Concat(player.bag.items).First(s => s != null && s.itemValue.ItemClass?.Name == "meleeToolAxeT1IronFireaxe").itemValue.Quality);
		Assert.Equal(50, player.Progression.GetProgressionValue("ZalroDexMiningTools").Level);

		windows.Open("PreviewInformationRebirth", true);
		window.gameevent = "game_trader_intro";
		window.GetChildById("btnTrader").Pressed(0);
		Assert.Equal("game_trader_intro", Assert.Single(GameEventManager.Current.Handled).name);
		Assert.False(windows.IsWindowOpen("PreviewInformationRebirth"));
	}

	/// <summary>
	/// Builds one random-weapon offer. The item class gets the given tags, and each effect value is
	/// keyed by its (effect, tag) pair. The item carries "bleed" bonus metadata at level 2.
	/// </summary>
	static RebirthVariables.RandomWeapon Offer(string _name, string _tags, RebirthVariables.WeaponType _type, params (PassiveEffects, string, float)[] _effects)
	{
		ItemClass weapon = TestWorld.Item(_name);
		weapon.ItemTags = FastTags<TagGroup.Global>.Parse(_tags);
		foreach ((PassiveEffects effect, string tag, float value) in _effects)
		{
			weapon.Effects[(effect, tag)] = value;
		}
		var item = new ItemValue(weapon.Id);
		item.SetMetadata("bonus", "bleed", TypedMetadataValue.TypeTag.String);
		item.SetMetadata("level", 2, TypedMetadataValue.TypeTag.Integer);
		return new RebirthVariables.RandomWeapon(item, _type);
	}

	/// <summary>
	/// Two offers give combo entries "1" and "2". The bat shows entity damage "40 (60)" from its
	/// primary and secondary values, block damage 10 and 80 attacks per minute, with the magazine
	/// label hidden. It costs 3645 coins, so 3700 leaves 55, and all 32 strength blueprints are
	/// spent. The pistol then shows 35, 15 and 300. A refresh uses up the charisma blueprints and
	/// replaces the offers. Perk level 5 of perkBetterBarter gives a 20% discount.
	/// </summary>
	[Fact]
	public void RandomItem_ShowsPricesBuysAndRefreshesOffers()
	{
		foreach ((string key, string text) in new[] { ("xuiItemsToPurchaseDescription", "Discount {0}"), ("xuibleed", "Bleeding"), ("ttLevelFull", "Level"), ("xuiExpiresIn", "Expires in") })
		{
			Localization.texts[key] = text;
		}
		RebirthVariables.randomWeapons.Clear();
		RebirthVariables.randomWeapons.Add(Offer("meleeWpnClubT1BaseballBat", "melee", RebirthVariables.WeaponType.Melee, (PassiveEffects.DamageModifier, "", 30f), (PassiveEffects.DamageModifier, "primary", 40f), (PassiveEffects.DamageModifier, "secondary", 60f), (PassiveEffects.BlockDamageModifier, "", 10f), (PassiveEffects.Speed, "", 80f)));
		RebirthVariables.randomWeapons.Add(Offer("gunHandgunT1Pistol", "ranged", RebirthVariables.WeaponType.Ranged, (PassiveEffects.DamageModifier, "", 35f), (PassiveEffects.MagazineSize, "", 15f), (PassiveEffects.RoundsPerMinute, "", 300f)));
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		GUIWindowManager windows = xui.playerUI.windowManager;
		XUiController window = TestUI.Window(xui, "RandomItemRebirth");
		XUiController purchase = window.GetChildById("btnPurchase");
		Carry(player, "casinoCoin", 3700);
		Carry(player, "geneticBlueprintStrength", 32);
		Carry(player, "geneticBlueprintCharisma", 15);
		TestWorld.Item("geneticBlueprintDexterity");
		float time = Time.time;
		try
		{
			windows.Open("RandomItemRebirth", true);
			Assert.Equal(new[] { "1", "2" }, ((XUiC_ComboBoxList<string>)window.GetChildById("cbxItem")).Elements);
			Assert.Equal(("Discount 0%", "40 (60)", "10", "80", false), (TestUI.Text(window, "lblDescription"), TestUI.Text(window, "lblEntityDamage"), TestUI.Text(window, "lblBlockDamage"), TestUI.Text(window, "lblAttacksPerMinute"), window.GetChildById("lblMagazineSize").ViewComponent.IsVisible));
			Assert.Equal("Bleeding [c9c7c7]([-]Level [e0dcab]2[-][c9c7c7])[-]", TestUI.Text(window, "lblBonus"));
			Assert.Equal(("[ffffff]3645[-]", "[ffffff]32[-]", true), (TestUI.Text(window, "lblTotalCash"), TestUI.Text(window, "lblTotalBlueprints"), purchase.Enabled));

			purchase.Pressed(0);
			ItemStack bought = player.bag.items.First(s => s != null && s.itemValue.ItemClass?.Name == "meleeWpnClubT1BaseballBat");
			// A purchased weapon is marked with active metadata 1.
			Assert.Equal(1, bought.itemValue.GetMetadata("active"));
			Assert.Equal((55, 0), (RebirthUtilities.numItems(ItemClass.GetItem("casinoCoin"), player), RebirthUtilities.numItems(ItemClass.GetItem("geneticBlueprintStrength"), player)));
			// After the purchase the window moves to the pistol offer. The magazine row becomes
			// visible, and the blueprint total turns to the other colour with purchase disabled.
			Assert.Equal(("35", "15", "300", true, "[c79595]32[-]", false), (TestUI.Text(window, "lblEntityDamage"), TestUI.Text(window, "lblMagazineSize"), TestUI.Text(window, "lblRoundsPerMinute"), window.GetChildById("lblMagazineSize").ViewComponent.IsVisible, TestUI.Text(window, "lblTotalBlueprints"), purchase.Enabled));

			Time.time += 5f;
			// Setting the update check to the advanced time leads the label to show a full 30:00
			// countdown.
			RebirthVariables.randomWeaponUpdateCheck = Time.time;
			window.Update(0.1f);
			Assert.Equal("Expires in: [c98181]30:00[-]", TestUI.Text(window, "lblRefreshTime"));

			TestUI.OwnRandom(() => window.GetChildById("btnRefresh").Pressed(0));
			Assert.Equal(0, RebirthUtilities.numItems(ItemClass.GetItem("geneticBlueprintCharisma"), player));
			// The refresh rebuilds the list to RebirthUtilities.randomWeaponOffers entries, each
			// with level 1 and type "aura". The refresh button is disabled afterwards.
			Assert.Equal(RebirthUtilities.randomWeaponOffers, RebirthVariables.randomWeapons.Count);
			Assert.All(RebirthVariables.randomWeapons, w => Assert.Equal((1, "aura"), (w.Weapon.GetMetadata("level"), w.Weapon.GetMetadata("type"))));
			Assert.False(window.GetChildById("btnRefresh").Enabled);

			windows.Close("RandomItemRebirth");
			player.Progression.SetLevel("perkBetterBarter", 5);
			windows.Open("RandomItemRebirth", true);
			Assert.Equal("Discount 20%", TestUI.Text(window, "lblDescription"));
			window.GetChildById("btnCancel").Pressed(0);
			Assert.False(windows.IsWindowOpen("RandomItemRebirth"));
		}
		finally
		{
			Time.time = time;
			// randomWeapons is static, so it is cleared here and the clock restored even if an
			// assert fails.
			RebirthVariables.randomWeapons.Clear();
		}
	}

	/// <summary>
	/// Each PercUnit value packs a level and a progress fraction. Hunter 3.5 gives level 3, 50% and
	/// fill 0.5. Perk1 2.5 gives level 2 and 0.5, perk3 1.75 gives 0.75, and strength 4.5 gives
	/// level 4 and 0.5. Class and perk names are upper-cased from localization. Class 2 reads Thug
	/// at 1.25, which gives level 1 and 25% with no third perk. Class 0 shows "No class" with empty
	/// fields.
	/// </summary>
	[Fact]
	public void ClassHud_ShowsClassPerksBiomeAndCounters()
	{
		RebirthVariables.customScenario = "none";
		foreach ((string key, string text) in new[] { ("ttHunter", "Hunter"), ("ttSpears", "Spears"), ("ttBows", "Bows"), ("ttLongRangeRifles", "Rifles"), ("ttThug", "Thug"), ("ttClubs", "Clubs"), ("ttShotguns", "Shotguns"), ("ttClassNotActive", "No class"), ("biome_desert", "Desert"), ("NaturalSelectionLabel", "Natural selection"), ("PurgedLabel", "Purged") })
		{
			Localization.texts[key] = text;
		}
		var variables = new Dictionary<string, float> { ["$varZalroDexHunterPercUnit"] = 3.5f, ["$varZalroDexThugPercUnit"] = 1.25f, ["$varZalroDexStrengthPercUnit"] = 4.5f };
		var constants = new Dictionary<string, float> { ["$varZalroDexPerk1PercUnit"] = 2.5f, ["$varZalroDexPerk3PercUnit"] = 1.75f };
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		XUiController hud = TestUI.Window(xui, "ClassHUDRebirth");
		string Shown(string _binding) => TestUI.Text(hud, _binding);
		player.Buffs.SetCustomVar("$varZalroDexRampageMax_Cst", 25f);
		player.Buffs.SetCustomVar("$varZalroDexTheyGrowStrongerKills_Cst", 100f);
		player.Buffs.SetCustomVar("$ActiveClass_FR", 1f);
		player.biomeStandingOn = new BiomeDefinition { m_sBiomeName = "desert" };
		// The progression tables are kept by this call and restored in finally. RefreshConstants
		// runs before the overrides, so the test values are what the tables hold when the HUD
		// opens.
		System.Action restore = TestWorld.KeepProgressTables();
		RebirthVariables.RefreshConstants(player);
		foreach (var pair in variables) RebirthVariables.localVariables[pair.Key] = pair.Value;
		foreach (var pair in constants) RebirthVariables.localConstants[pair.Key] = pair.Value;
		try
		{
			xui.playerUI.windowManager.Open("ClassHUDRebirth", false);
			Assert.Equal(new[] { "HUNTER", "3", "true", "50%", "0.5" }, new[] { "className", "classLevel", "classSet", "classPerc", "classBackgroundFill" }.Select(Shown));
			Assert.Equal(new[] { "SPEARS", "2", "0.5", "true", "RIFLES", "0.75", "true" }, new[] { "perk1Name", "perk1Level", "perk1Perc", "perk1Visible", "perk3Name", "perk3Perc", "perk3Visible" }.Select(Shown));
			Assert.Equal(new[] { "DESERT", "184, 181, 140", "4", "0.5", "25", "Natural selection", "100", "ui_game_symbol_fetch_loot" }, new[] { "biomeName", "purgeBackgroundColor", "strengthLvl", "strengthPerc", "rampageNum", "naturalSelectionLabel", "naturalSelectionNum", "scenarioIcon" }.Select(Shown));

			player.Buffs.SetCustomVar("$ActiveClass_FR", 2f);
			player.Buffs.SetCustomVar("$totalPurgeKills", 7f);
			// The purge scenario applies only during this Update. It swaps the natural selection
			// counter for the purge kill count of 7 and changes the icon.
			RebirthVariables.customScenario = "purge";
			hud.Update(0.1f);
			RebirthVariables.customScenario = "none";
			Assert.Equal(new[] { "THUG", "1", "25%", "", "0", "false" }, new[] { "className", "classLevel", "classPerc", "perk3Name", "perk3Perc", "perk3Visible" }.Select(Shown));
			Assert.Equal(new[] { "Purged", "7", "ui_game_symbol_purgesupplies" }, new[] { "naturalSelectionLabel", "naturalSelectionNum", "scenarioIcon" }.Select(Shown));

			player.Buffs.SetCustomVar("$ActiveClass_FR", 0f);
			hud.Update(0.1f);
			Assert.Equal(new[] { "No class", "", "false", "", "false" }, new[] { "className", "classLevel", "classSet", "perk1Name", "perk1Visible" }.Select(Shown));
		}
		finally
		{
			restore();
		}
	}

	/// <summary>
	/// Only hires belonging to player 171 whose NPC class lacks the temp tag fill the three rows,
	/// in the order they were added. Dave is the fourth eligible hire and gets no row. The loaded
	/// flag is True only for Bob, whose entity 301 exists. The position string uses the hire's
	/// stored position, and z -20.5 shows as -21.
	/// </summary>
	[Fact]
	public void ManageNpcs_ListsThePlayersHiresInItsRows()
	{
		// The hire registry in RebirthManager is shared, so it is cleared both before and after
		// the test.
		RebirthManager.Cleanup();
		EntityClass.list.Add(9401, new EntityClass { entityClassName = "npcHireTest", Tags = FastTags<TagGroup.Global>.Parse("npc") });
		EntityClass.list.Add(9402, new EntityClass { entityClassName = "npcTempTest", Tags = FastTags<TagGroup.Global>.Parse("npc,temp") });
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		World world = GameManager.Instance.World;
		world.Spawn<EntityNPCRebirth>(301).entityClass = 9401;
		world.Spawn<EntityNPCRebirth>(302).entityClass = 9402;
		void Hire(int _playerId, int _id, string _name) => RebirthManager.AddHire(_playerId, _id, _name, "npcHireTest", new Vector3(_id, 60f, -20.5f), Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		Hire(99, 401, "Someone else's");
		Hire(171, 301, "Bob");
		Hire(171, 302, "Temporary");
		Hire(171, 303, "Alice");
		Hire(171, 304, "Carl");
		Hire(171, 305, "Dave");
		GUIWindowManager windows = xui.playerUI.windowManager;
		XUiController window = TestUI.Window(xui, "ManageNPCs");
		// The window holds three XUiC_HiredNPC rows, as the visibility check over all rows below
		// shows.
		XUiC_HiredNPC[] rows = window.GetChildrenByType<XUiC_HiredNPC>();
		try
		{
			windows.Open("ManageNPCs", true);
			window.RefreshBindings();
			Assert.Equal(new[] { "Bob", "Alice", "Carl" }, new[] { 0, 1, 2 }.Select(i => TestUI.Text(window, "hireName" + i)));
			Assert.Equal(new[] { "True", "False", "False" }, new[] { 0, 1, 2 }.Select(i => TestUI.Text(window, "hireLoaded" + i)));
			Assert.Equal("301, 60, -21", TestUI.Text(window, "hirePosition0"));
			Assert.Equal((301, true), (rows[0].EntityID, rows[0].ViewComponent.IsVisible));

			windows.Add("dialog", new GUIWindow());
			windows.Open("dialog", false, false, false);
			// Cancel also closes the dialog window that was opened on top.
			window.GetChildById("btnCancel").Pressed(0);
			Assert.False(windows.IsWindowOpen("dialog"));

			windows.Close("ManageNPCs");
			RebirthManager.RemoveHire(303, false);
			RebirthManager.RemoveHire(304, false);
			RebirthManager.RemoveHire(305, false);
			windows.Open("ManageNPCs", true);
			// With only Bob left, the later rows are hidden and the second row's companion is
			// cleared.
			Assert.Equal(new[] { true, false, false }, rows.Select(r => r.ViewComponent.IsVisible));
			Assert.Null(rows[1].companion);
		}
		finally
		{
			RebirthManager.Cleanup();
		}
	}
}
