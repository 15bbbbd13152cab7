/*
 * Tests the mod's UI patches by building controllers directly, setting their fields, and reading
 * the results through binding values, view positions, played sounds and world state. Most tests
 * start a fresh world and local player through TestUI.Start. The two that need real window layouts
 * use TestUI.Load, which reads the mod's XUi files. Shared statics such as RebirthVariables
 * options and quality colors are set inside a test and reset at its end, often in a finally block.
 * The helpers Poi, BonusItem and Stored register prefab instances, bonus-tagged knife stacks and
 * stored player records for the tests that need them.
 */
using System.IO;
using System.Linq;
using Xunit;

public class UiPatchTests
{
	[Fact]
	public void SkillLevels_BuyIconIsACheckOnlyForLevelsReached()
	{
		XUi xui = TestUI.Start(out _);
		var skill = new ProgressionValue("perkMiner", 2) { ProgressionClass = new ProgressionClass { MaxLevel = 5 } };
		// Both row types share one skill at level 2 with max 5: level 2 is reached and shows a
		// check, while 3, and 6 past the max, show a lock.
		foreach (XUiC_SkillLevel row in new XUiC_SkillLevel[] { new XUiC_SkillPerkLevel { xui = xui, CurrentSkill = skill }, new XUiC_SkillAttributeLevel { xui = xui, CurrentSkill = skill } })
		{
			var levels = new (int level, string icon)[] { (2, "ui_game_symbol_check"), (3, "ui_game_symbol_lock"), (6, "ui_game_symbol_lock") };
			foreach ((int level, string icon) in levels)
			{
				row.level = level;
				Assert.Equal(icon, TestUI.Binding(row, "buyicon"));
			}
			// A name the rows don't bind leaves the value passed in untouched.
			Assert.Equal("kept", TestUI.Binding(row, "othertext", "kept"));
		}
		// A perk row with no current skill shows a lock even at level 1.
		Assert.Equal("ui_game_symbol_lock", TestUI.Binding(new XUiC_SkillPerkLevel { xui = xui, level = 1 }, "buyicon"));
	}

	[Fact]
	public void CollectedItemList_SitsBelowTheMinimap()
	{
		var list = new XUiC_CollectedItemList { viewComponent = new XUiView() };
		Settings.MinimapSettings.Enabled = true;
		// With the minimap shown, the list sits at y 270.
		list.Update(0.1f);
		Assert.Equal(new Vector2i(-90, 270), list.viewComponent.Position);
		Settings.MinimapSettings.Enabled = false;
		// With the minimap hidden, it moves up to y 32; x stays at -90 in both cases.
		list.Update(0.1f);
		Assert.Equal(new Vector2i(-90, 32), list.viewComponent.Position);
	}

	[Fact]
	public void WaypointRemove_TakesOffTheMarkerToo()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		// A fresh manager, so its list holds only the two markers added below.
		NavObjectManager.Instance = new NavObjectManager();
		var home = new Waypoint { navObject = new NavObject() };
		var camp = new Waypoint { navObject = new NavObject() };
		foreach (Waypoint waypoint in new[] { home, camp })
		{
			player.Waypoints.Collection.Add(waypoint);
			NavObjectManager.Instance.NavObjectList.Add(waypoint.navObject);
		}
		var entry = new XUiC_MapWaypointListEntry { Selected = true };
		var list = new XUiC_MapWaypointList { xui = xui, SelectedWaypoint = camp, SelectedWaypointEntry = entry };

		// Removing the selected camp takes out both its waypoint and its nav object. It also
		// clears the selection and the entry's highlight, and refreshes the list once.
		list.onWaypointRemovePressed(null, 0);
		Assert.Equal(new[] { home }, player.Waypoints.Collection.list);
		Assert.Equal(new[] { home.navObject }, NavObjectManager.Instance.NavObjectList);
		Assert.Null(list.SelectedWaypoint);
		Assert.False(entry.Selected);
		Assert.Equal(1, list.Updates);

		// With nothing selected now, a second press removes nothing and plays ui_denied after the
		// first press's delete sound.
		list.onWaypointRemovePressed(null, 0);
		Assert.Single(player.Waypoints.Collection.list);
		Assert.Equal(new[] { "ui_waypoint_delete", "ui_denied" }, Audio.Manager.Played);
	}

	[Fact]
	public void DropItem_ArrowsAndBoltsDropUnowned()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		var arrows = new ItemStack(new ItemValue(TestWorld.Item("ammoArrowStone").Id), 12);
		var wood = new ItemStack(new ItemValue(TestWorld.Item("resourceWood").Id), 5);
		xui.CollectedItemList.AddItemStack(arrows.Clone());
		xui.CollectedItemList.AddItemStack(wood.Clone());

		// The 12 stone arrows drop with owner -1 and the 5 wood with the player's entity id. Both
		// stacks leave the collected item list, and each drop plays itemdropped.
		xui.PlayerInventory.DropItem(arrows);
		xui.PlayerInventory.DropItem(wood);
		var dropped = GameManager.Instance.World.Entities.list.OfType<EntityItem>().ToList();
		Assert.Equal(new[] { (12, -1), (5, player.entityId) }, dropped.Select(e => (e.itemStack.count, e.OwnerId)));
		Assert.Empty(xui.CollectedItemList.items);
		Assert.Equal(new[] { "itemdropped", "itemdropped" }, Audio.Manager.Played);
	}

	[Fact]
	public void NewContinueGame_DeletesScenarioDataAndLoadsTheOptions()
	{
		// A unique temporary user data folder for each run, deleted with everything in it in the
		// finally block.
		GameIO.UserGameDataDir = Path.Combine(Path.GetTempPath(), "UiPatchTests" + System.Guid.NewGuid().ToString("N"));
		string scenario = Path.Combine(GameIO.UserGameDataDir, "RebirthData", "Scenarios", "Navezgane", "MySave");
		Directory.CreateDirectory(scenario);
		var window = new XUiC_NewContinueGame();
		RebirthVariables.customScenario = "none";
		// Only MySave has a scenario folder; deleting NoScenario, which has none, must still
		// succeed and remove its entry.
		var save = new XUiC_SavegamesList.ListEntry { worldName = "Navezgane", saveName = "MySave" };
		var unsaved = new XUiC_SavegamesList.ListEntry { worldName = "Navezgane", saveName = "NoScenario" };
		window.savesList.allEntries.AddRange(new[] { save, unsaved });
		foreach (var entry in new[] { save, unsaved })
		{
			window.savesList.SelectedEntry = new XUiC_ListEntry<XUiC_SavegamesList.ListEntry> { entry = entry };
			window.BtnConfirmDelete_OnPressed(null, 0);
		}
		// The save's scenario folder is gone, but the world folder above it stays.
		Assert.False(Directory.Exists(scenario));
		Assert.True(Directory.Exists(Path.GetDirectoryName(scenario)));
		Assert.Empty(window.savesList.allEntries);

		// The options file at the new-game path holds three known options and one unknown name,
		// which loading must skip.
		File.WriteAllText(CustomGameOptions.GetOptionsPath(false), "<options><property name=\"customScenario\" value=\"purge\"/><property name=\"customMaxJobs\" value=\"5\"/><property name=\"customHordeNight\" value=\"false\"/><property name=\"notAnOption\" value=\"1\"/></options>");
		try
		{
			// Opening to continue a game keeps customScenario at none; only opening for a new game
			// reads the file and gives purge, 5 jobs and no horde night.
			window.isContinueGame = true;
			window.OnOpen();
			Assert.Equal("none", RebirthVariables.customScenario);
			window.isContinueGame = false;
			window.OnOpen();
			Assert.Equal("purge", RebirthVariables.customScenario);
			Assert.Equal(5, RebirthVariables.customMaxJobs);
			Assert.False(RebirthVariables.customHordeNight);
		}
		finally
		{
			// Puts back the defaults the file changed and removes the temporary folder.
			RebirthVariables.customScenario = "none";
			RebirthVariables.customMaxJobs = 3;
			RebirthVariables.customHordeNight = true;
			Directory.Delete(GameIO.UserGameDataDir, true);
		}
	}

	static PrefabInstance Poi(string _name, byte _tier, int _size, string _tags = "")
	{
		// Registers a prefab instance with a cube bounding box of side _size in the dynamic prefab
		// decorator, where the list finds it.
		var prefab = new Prefab { PrefabName = _name, DifficultyTier = _tier, Tags = FastTags<TagGroup.Poi>.Parse(_tags) };
		var poi = new PrefabInstance { prefab = prefab, boundingBoxSize = new Vector3i(_size, _size, _size) };
		GameManager.Instance.GetDynamicPrefabDecorator().allPrefabs.Add(poi);
		return poi;
	}

	[Fact]
	public void PoiList_ListsVisiblePoisWithinTheFilters()
	{
		TestUI.Start(out _);
		PrefabInstance house = Poi("house", 2, 10);
		PrefabInstance store = Poi("store", 3, 10);
		Poi("shed", 1, 4);
		Poi("tile", 4, 10, "streettile");
		// With small POIs filtered out, the 4-wide shed is left out, and so is the
		// streettile-tagged tile. That leaves house and store, in the order they were registered.
		var list = new XUiC_PoiList { filterSmallPois = true };

		list.RebuildList();
		Assert.Equal(new[] { house, store }, list.allEntries.Select(e => e.prefabInstance));
		Assert.Equal(list.allEntries, list.filteredEntries);
		// The tier range reads 1 to 4.
		Assert.Equal((1, 4), (list.MinTier, list.MaxTier));

		// After the first opening, a rebuild with filterTier 3 keeps only the tier-3 store. The
		// tier-5 factory added now is not listed, and the range stays 1 to 4.
		list.openedBefore = true;
		Poi("factory", 5, 20);
		list.filterTier = 3;
		list.RebuildList();
		Assert.Equal(new[] { store }, list.allEntries.Select(e => e.prefabInstance));
		Assert.Equal((1, 4), (list.MinTier, list.MaxTier));
	}

	[Fact]
	public void CraftingInfo_FireAxesStopAtTierFive()
	{
		ItemClass axe = TestWorld.Item("meleeToolAxeT1IronFireaxe");
		ItemClass club = TestWorld.Item("meleeWpnClubT1BaseballBat");
		axe.ShowQualityBar = club.ShowQualityBar = true;
		// Quality 5 is made red so the color binding can be read; it is set back to white at the
		// end.
		QualityInfo.qualityColors[5] = new UnityEngine.Color(1f, 0f, 0f);
		var window = new XUiC_CraftingInfoWindow { recipe = new Recipe { itemValueType = axe.Id }, selectedCraftingTier = 6 };

		// The color is quality 5's red even though the selected tier is 6, and reading it leaves
		// the tier at 6.
		Assert.Equal("255,0,0,255", TestUI.Binding(window, "durabilitycolor"));
		Assert.Equal(6, window.selectedCraftingTier);
		// Reading the durability text clamps the fire axe's selected tier from 6 to 5 and shows 5.
		Assert.Equal("5", TestUI.Binding(window, "durabilitytext"));
		Assert.Equal(5, window.selectedCraftingTier);
		Assert.Equal("false", TestUI.Binding(window, "enableaddquality"));

		window.recipe = new Recipe { itemValueType = club.Id };
		// For the bat, adding quality stays enabled, and tier 6 is shown as 6.
		Assert.Equal("True", TestUI.Binding(window, "enableaddquality"));
		window.selectedCraftingTier = 6;
		Assert.Equal("6", TestUI.Binding(window, "durabilitytext"));
		QualityInfo.qualityColors[5] = UnityEngine.Color.white;
	}

	[Fact]
	public void VehicleRepair_UsesOneKitToolbeltFirst()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		ItemClass kit = TestWorld.Item("resourceRepairKit");
		// Each kit repairs 30 health.
		kit.RepairAmount.Value = 30;
		TestWorld.Item("ZalroDexBikeRepairKit");
		player.inventory.AddItem(new ItemStack(new ItemValue(kit.Id), 1));
		player.bag.AddItem(new ItemStack(new ItemValue(kit.Id), 2));
		xui.vehicle = new EntityVehicle();
		Vehicle truck = xui.vehicle.GetVehicle();
		truck.name = "vehicle4x4Truck";
		truck.health = 50;
		truck.maxHealth = 100;

		// One call uses one kit, taken from the toolbelt before the bag: health goes from 50 to
		// 80, the toolbelt from 1 kit to 0, and the bag stays at 2.
		XUiM_Vehicle.RepairVehicle(xui);
		Assert.Equal((80, 0, 2), (truck.health, player.inventory.GetItemCount(new ItemValue(kit.Id)), player.bag.GetItemCount(new ItemValue(kit.Id))));
		// The second call takes a bag kit and caps health at the 100 max rather than 110. The
		// third, on a full truck, takes no kit and plays no sound, so only two craft sounds are
		// played.
		XUiM_Vehicle.RepairVehicle(xui, truck);
		XUiM_Vehicle.RepairVehicle(xui, truck);
		Assert.Equal((100, 1), (truck.health, player.bag.GetItemCount(new ItemValue(kit.Id))));
		Assert.Equal(new[] { "craft_complete_item", "craft_complete_item" }, Audio.Manager.Played);

		// The bicycle calls for ZalroDexBikeRepairKit, which the player lacks. Its health stays 10
		// and no resourceRepairKit is spent. A missing-materials tooltip shows, and the needed kit
		// appears in the collected item list.
		var bicycle = new Vehicle { name = "vehiclebicycle", health = 10, maxHealth = 100 };
		GameManager.TooltipsShown.Clear();
		XUiM_Vehicle.RepairVehicle(xui, bicycle);
		Assert.Equal(10, bicycle.health);
		Assert.Equal(1, player.bag.GetItemCount(new ItemValue(kit.Id)));
		Assert.Equal("xuiRepairMissingMats", GameManager.TooltipsShown.Single().text);
		Assert.Equal("ZalroDexBikeRepairKit", xui.CollectedItemList.items.Single().itemValue.ItemClass.Name);
	}

	static ItemStack BonusItem(params string[] _keys)
	{
		// A hunting knife stack with one metadata entry per key: bonus holds Bleed and every other
		// key holds 1, each set with the String type tag.
		var stack = new ItemStack(new ItemValue(TestWorld.Item("meleeWpnBladeT1HuntingKnife").Id), 1);
		foreach (string key in _keys)
		{
			stack.itemValue.SetMetadata(key, key == "bonus" ? "Bleed" : (object)1, TypedMetadataValue.TypeTag.String);
		}
		return stack;
	}

	[Fact]
	public void PurgeScenario_HidesRestockAndShowsBonusIcons()
	{
		RebirthVariables.customScenario = "none";
		var full = BonusItem("bonus", "level", "type", "active");
		var partial = BonusItem("bonus", "level", "type");
		var trader = new XUiC_TraderWindow();
		var entry = new XUiC_TraderItemEntry { item = full };
		var turnIn = new XUiC_QuestTurnInEntry { Item = full };
		// Outside purge the trader shows restock, and the entry shows no item type icon.
		Assert.Equal("True", TestUI.Binding(trader, "showrestock"));
		Assert.Equal("False", TestUI.Binding(entry, "hasitemtypeicon"));

		RebirthVariables.customScenario = "purge";
		try
		{
			// In purge, restock is hidden and a stack with all four keys shows its Bleed icon in
			// both the trader and the turn-in entries. The turn-in durability value is empty.
			Assert.Equal("false", TestUI.Binding(trader, "showrestock"));
			Assert.Equal(("Bleed", "true"), (TestUI.Binding(entry, "itemtypeicon"), TestUI.Binding(entry, "hasitemtypeicon")));
			Assert.Equal(("Bleed", "true", ""), (TestUI.Binding(turnIn, "itemtypeicon"), TestUI.Binding(turnIn, "hasitemtypeicon"), TestUI.Binding(turnIn, "durabilityvalue")));
			// A stack without the active key shows no icon in either entry.
			entry.item = turnIn.Item = partial;
			Assert.Equal(("", "False"), (TestUI.Binding(entry, "itemtypeicon"), TestUI.Binding(entry, "hasitemtypeicon")));
			Assert.Equal(("", "False"), (TestUI.Binding(turnIn, "itemtypeicon"), TestUI.Binding(turnIn, "hasitemtypeicon")));
		}
		finally
		{
			RebirthVariables.customScenario = "none";
		}
	}

	[Fact]
	public void HiddenSurprise_QuestRewardsShowEmpty()
	{
		RebirthVariables.customInfested = "default";
		var rewards = new XUiC_QuestRewardsWindow { currentQuest = new Quest("quest_tier1Fetch") };
		// By default the rewards window shows the quest, not the empty view.
		Assert.Equal(("False", "True"), (TestUI.Binding(rewards, "showempty"), TestUI.Binding(rewards, "showquest")));
		RebirthVariables.customInfested = "hidesurprise";
		// Under hidesurprise it shows the empty view instead, and a name the window doesn't bind
		// keeps the value passed in.
		Assert.Equal(("true", "false", "x"), (TestUI.Binding(rewards, "showempty"), TestUI.Binding(rewards, "showquest"), TestUI.Binding(rewards, "other", "x")));
		RebirthVariables.customInfested = "default";
	}

	[Fact]
	public void QuestTier_ShowsPointsAndTheCostOfTheTier()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		// The format takes the tier numeral, the points held and the points the tier costs.
		Localization.texts["xuiQuestTierDescription"] = "Tier {0}: {1}/{2}";
		RebirthVariables.customJobsToNextTier = 10;
		var group = new XUiC_QuestWindowGroup { xui = xui };
		Assert.Equal("Tier I: 0/10", TestUI.Binding(group, "queststier"));
		player.QuestJournal.factionTiers[1] = 3;
		player.QuestJournal.questFactionPoints[1] = 42;
		// Faction 1 at tier 3 with 42 points shows III and a cost of 60, against 10 at tier 1,
		// with jobs-to-next-tier still 10.
		Assert.Equal("Tier III: 42/60", TestUI.Binding(group, "queststier"));
	}

	[Fact]
	public void SpawnSelection_EnteringTheGameSpawnsWithoutConfirming()
	{
		TestUI.Start(out EntityPlayerLocal player);
		LocalPlayerUI ui = player.PlayerUI;
		var window = new XUiC_SpawnSelectionWindow();
		RebirthVariables.customSkipSpawnConfirmation = false;
		// Without the skip option, opening does not enter the game and the player may spawn.
		window.Open(ui, false, true);
		Assert.False(window.enteringGame);
		Assert.True(GameManager.Instance.canSpawnPlayer);

		GameManager.Instance.canSpawnPlayer = false;
		// As a client, opening requests a spawn rather than allowing one.
		ConnectionManager.Instance.isServer = false;
		window.Open(ui, false, true);
		Assert.True(GameManager.Instance.spawnRequested);
		Assert.False(GameManager.Instance.canSpawnPlayer);
		ConnectionManager.Instance.isServer = true;

		RebirthVariables.customSkipSpawnConfirmation = true;
		// With the skip option, opening sets enteringGame, and the window stays open afterward.
		window.Open(ui, false, true);
		Assert.True(window.enteringGame);
		RebirthVariables.customSkipSpawnConfirmation = false;
		Assert.True(ui.windowManager.IsWindowOpen(XUiC_SpawnSelectionWindow.ID));
	}

	[Fact]
	public void XuiInit_OverrideForcesTheBaseOpacity()
	{
		GamePrefs.Set(EnumGamePrefs.OptionsUiBaseOpacity, 0.5f);
		GamePrefs.Set(EnumGamePrefs.OptionsUiHudOpacity, 0.7f);
		XUi xui = TestUI.Start(out _);
		RebirthVariables.customOverrideOpacity = false;
		// Without the override, the background opacity follows the 0.5 pref.
		xui.Init();
		Assert.Equal(0.5f, xui.BackgroundGlobalOpacity);

		RebirthVariables.customOverrideOpacity = true;
		// With the override, Init writes 0.99 to the base opacity pref and uses it. The HUD
		// opacity keeps its 0.7 pref.
		xui.Init();
		RebirthVariables.customOverrideOpacity = false;
		Assert.Equal(0.99f, GamePrefs.GetFloat(EnumGamePrefs.OptionsUiBaseOpacity));
		Assert.Equal((0.99f, 0.7f), (xui.BackgroundGlobalOpacity, xui.ForegroundGlobalOpacity));
	}

	[Fact]
	public void EquipmentStack_PurgeShowsTheBonusIcon()
	{
		RebirthVariables.customScenario = "none";
		// Needs the real character window layout, which holds the equipment slot and its
		// bonusTypeIcon sprite.
		XUi xui = TestUI.Load(out _);
		var slot = TestUI.Window(xui, "character").GetChildByType<XUiC_EquipmentStack>();
		var icon = (XUiV_Sprite)slot.GetChildById("bonusTypeIcon").ViewComponent;
		slot.itemStack = BonusItem("bonus", "level", "type", "active");
		slot.itemStack.count = 2;
		slot.Update(0.1f);
		// Outside purge the slot shows the count 2 and no icon.
		Assert.Equal(("2", ""), (TestUI.Text(slot, "stackValue"), icon.SpriteName));

		RebirthVariables.customScenario = "purge";
		slot.Update(0.1f);
		// In purge the count text is empty and the sprite is ui_game_symbol_ followed by the bonus
		// name.
		Assert.Equal(("", "ui_game_symbol_Bleed"), (TestUI.Text(slot, "stackValue"), icon.SpriteName));
		// A stack with only the bonus key clears the icon.
		slot.itemStack = BonusItem("bonus");
		slot.Update(0.1f);
		Assert.Equal("", icon.SpriteName);
		// For a mod item the slot leaves the icon alone, so the sprite set here is still there
		// after the update.
		icon.SpriteName = "modIcon";
		slot.itemStack = new ItemStack(new ItemValue(TestWorld.Item("modGunScopeSmall").Id), 1);
		slot.itemStack.itemValue.ItemClass.IsMod = true;
		slot.Update(0.1f);
		Assert.Equal("modIcon", icon.SpriteName);
		RebirthVariables.customScenario = "none";
	}

	[Fact]
	public void MapWaypointIcons_ChooserBesideThePopupAndPromptBesideTheIcon()
	{
		XUi xui = TestUI.Load(out _);
		XUiV_Window setWaypoint = xui.GetWindow("mapAreaSetWaypoint");
		XUiV_Window chooser = xui.GetWindow("mapAreaChooseWaypoint");
		XUiV_Window prompt = xui.GetWindow("mapAreaEnterWaypointName");
		var popup = setWaypoint.Controller.GetChildByType<XUiC_MapPopupList>();

		// Pressing with the popup itself as the sender does not open the chooser; only a popup
		// entry as the sender does.
		popup.onPressEntry2(popup, 0);
		Assert.False(chooser.IsVisible);
		popup.onPressEntry2(popup.GetChildByType<XUiC_MapPopupEntry>(), 0);
		Assert.True(chooser.IsVisible);
		Assert.Equal(new Vector2i(499, 160), chooser.Position);

		// After the popup moves to (300, 20), the chooser opens at y 130 instead of 160. It also
		// shows the icon hidden here again, laid out at (40, -60).
		setWaypoint.Position = new Vector2i(300, 20);
		XUiC_MapSubPopupEntry[] icons = chooser.Controller.GetChildrenByType<XUiC_MapSubPopupEntry>();
		icons[7].ViewComponent.IsVisible = false;
		popup.onPressEntry2(popup.GetChildByType<XUiC_MapPopupEntry>(), 0);
		Assert.Equal(new Vector2i(499, 130), chooser.Position);
		Assert.True(icons[7].ViewComponent.IsVisible);
		Assert.Equal(new Vector2i(40, -60), icons[7].ViewComponent.Position);

		// Pressing an icon opens the name prompt offset by (80, -60) from the chooser.
		icons[7].onPressed(icons[7], 0);
		Assert.True(prompt.IsVisible);
		Assert.Equal(new Vector2i(499 + 80, 130 - 60), prompt.Position);
	}

	[Fact]
	public void ItemInfo_DescriptionWithUnlockAndPurgeBonus()
	{
		RebirthVariables.customScenario = "none";
		Localization.texts["knifeDesc"] = "A knife.";
		Localization.texts["bookDesc"] = "Teaches knives.";
		Localization.texts["blockDesc"] = "A crate.";
		foreach ((string key, string text) in new[] { ("statBonus", "Bonus"), ("xuiBleed", "Bleeding"), ("BleedName", "Bleed"), ("ttLevelFull", "Level"), ("statChanceToTrigger", "Chance") })
		{
			Localization.texts[key] = text;
		}
		ItemClass knife = TestWorld.Item("meleeWpnBladeT1HuntingKnife");
		knife.DescriptionKey = "knifeDesc";
		knife.ItemTags = FastTags<TagGroup.Global>.Parse("melee,blade");
		ItemClass book = TestWorld.Item("bookKnives");
		book.DescriptionKey = "bookDesc";
		book.Unlocks = "meleeWpnBladeT1HuntingKnife";
		global::Block crate = TestWorld.Block<global::Block>("cntCrate");
		crate.DescriptionKey = "blockDesc";
		var window = new XUiC_ItemInfoWindow { itemClass = book };

		// A book's description is its own text, a blank line, then the description of the item it
		// unlocks.
		Assert.Equal("Teaches knives.\n\nA knife.", TestUI.Binding(window, "itemdescription"));
		window.itemClass = new ItemClassBlock { Id = crate.blockID };
		// A block item takes its block's description.
		Assert.Equal("A crate.", TestUI.Binding(window, "itemdescription"));
		window.itemClass = new ItemClass { DescriptionKey = "noSuchKey" };
		// A key with no text gives an empty description, replacing the value passed in.
		Assert.Equal("", TestUI.Binding(window, "itemdescription", "game text"));

		window.itemClass = knife;
		window.itemStack = BonusItem("bonus", "type", "active");
		window.itemStack.itemValue.SetMetadata("level", 2, TypedMetadataValue.TypeTag.Integer);
		// Outside purge the bonus adds nothing to the description.
		Assert.Equal("A knife.", TestUI.Binding(window, "itemdescription"));
		RebirthVariables.customScenario = "purge";
		try
		{
			// With active 1, the bonus line gives the localized effect, Bleeding, at level 2 and
			// adds a trigger chance of 11.00%. The item type icon is Bleed.
			Assert.Equal("A knife.\n\nBONUS: Bleeding [c9c7c7]([-]Level [e0dcab]2[-][c9c7c7])[-]\nCHANCE: [e0dcab]11.00[-]%", TestUI.Binding(window, "itemdescription"));
			Assert.Equal(("Bleed", "true"), (TestUI.Binding(window, "itemtypeicon"), TestUI.Binding(window, "hasitemtypeicon")));
			window.itemStack.itemValue.SetMetadata("active", 2, TypedMetadataValue.TypeTag.Integer);
			// With active 2, the line uses the effect's short name and drops the chance line.
			Assert.Equal("A knife.\n\nBONUS: Bleed [c9c7c7]([-]Level [e0dcab]2[-][c9c7c7])[-]", TestUI.Binding(window, "itemdescription"));
			// An empty stack shows no item type icon.
			window.itemStack = new ItemStack();
			Assert.Equal("False", TestUI.Binding(window, "hasitemtypeicon"));
		}
		finally
		{
			RebirthVariables.customScenario = "none";
		}
	}

	[Fact]
	public void CompanionList_MovesUpForThePartyAndShowsTheCompanions()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		// Three entries with placeholder companions, so the refresh has to overwrite or clear each
		// one.
		var list = new XUiC_CompanionEntryList { xui = xui, viewComponent = new XUiView { Position = new Vector2i(5, 0) }, yOffset = 100f };
		for (int i = 0; i < 3; i++)
		{
			list.entryList.Add(new XUiC_CompanionEntry { companion = new EntityAlive() });
		}
		var dog = new EntityAlive();
		var nurse = new EntityAlive();
		player.Companions.Add(dog);
		player.Companions.Add(nurse);
		player.Party = new Party { MemberList = { player, new EntityPlayer(), new EntityPlayer() } };

		// In a party of three, the list moves from the 100 offset to y 20, in both the view and
		// its transform. The entries fill with the two companions, and the third is cleared to
		// null.
		list.RefreshPartyList();
		Assert.Equal(new Vector2i(5, 20), list.viewComponent.Position);
		Assert.True(list.viewComponent.UiTransform.localPosition == new UnityEngine.Vector3(5f, 20f, 0f));
		Assert.Equal(new[] { dog, nurse, null }, list.entryList.Select(e => e.companion));

		// With no party and no companion list, the list returns to y 100 and every entry is
		// cleared.
		player.Party = null;
		player.Companions = null;
		list.RefreshPartyList();
		Assert.Equal(new Vector2i(5, 100), list.viewComponent.Position);
		Assert.All(list.entryList, e => Assert.Null(e.companion));
	}

	static PersistentPlayerData Stored(string _id, int _entityId, string _name)
	{
		// Stores a player record under a platform id, with an entity id and display name, and
		// returns it so its primary id can go into the local player's ACL.
		var data = new PersistentPlayerData { UserIdentifier = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = _id }, EntityId = _entityId };
		data.PlayerName.DisplayName = _name;
		GameManager.Instance.persistentPlayers.Players[data.UserIdentifier] = data;
		return data;
	}

	[Fact]
	public void PlayersList_RowsForPlayersAndOfflineAlliesAndNoGamestageDuringARally()
	{
		XUi xui = TestUI.Start(out EntityPlayerLocal player);
		World world = GameManager.Instance.World;
		var ally = new EntityPlayer { entityId = 172, position = new UnityEngine.Vector3(3f, 0f, 4f), KilledZombies = 12, pingToServer = 40, Progression = { Level = 9 } };
		var stranger = new EntityPlayer { entityId = 173 };
		world.SpawnEntityInWorld(ally);
		world.SpawnEntityInWorld(stranger);
		// The game stage is the mod's: the level times the stage each level adds.
		GameStats.Set(EnumGameStats.GameStageAdd, 1f);
		player.Progression.Level = 7;
		Stored("Local_1", 171, "Me");
		// Ally and Gone go into the local player's ACL. Gone's entity 999 is not in the world, so
		// it lists as an offline row.
		GameManager.Instance.persistentLocalPlayer.ACL.Add(Stored("Steam_2", 172, "Ally").PrimaryId);
		Stored("Steam_4", 173, "Stranger");
		GameManager.Instance.persistentLocalPlayer.ACL.Add(Stored("Steam_3", 999, "Gone").PrimaryId);
		player.Party = ally.Party = new Party { MemberList = { player, ally } };
		// An active rally marker together with hidesurprise makes the first update show N/A for
		// gamestages.
		player.QuestJournal.AddQuest(new Quest("quest_infested") { RallyMarkerActivated = true });
		var list = new XUiC_PlayersList { xui = xui };
		XUiC_PlayersListEntry Row(int _entityId) => list.playerEntries.Single(e => e.EntityId == _entityId);

		RebirthVariables.customInfested = "hidesurprise";
		// Only the first update runs under hidesurprise; the option is set back to default right
		// after.
		list.updatePlayersList();
		RebirthVariables.customInfested = "default";
		// The three players in the world are counted, and the local player's row comes first as
		// the party leader.
		Assert.Equal("3", list.numberOfPlayers.Text);
		Assert.Equal(player.entityId, list.playerEntries[0].EntityId);
		XUiC_PlayersListEntry me = Row(171), friend = Row(172), other = Row(173);
		Assert.Equal(("Me", "N/A", "--", XUiC_PlayersListEntry.EnumPartyStatus.IsLeader, XUiC_PlayersListEntry.EnumAllyInviteStatus.Unknown), (me.PlayerName.Name, me.GamestageText.Text, me.PingText.Text, me.PartyStatus, me.AllyStatus));
		Assert.Equal(("Ally", "12", "40", "N/A", "5 m", XUiC_PlayersListEntry.EnumPartyStatus.CanKick, XUiC_PlayersListEntry.EnumAllyInviteStatus.MyFriend), (friend.PlayerName.Name, friend.ZombieKillsText.Text, friend.PingText.Text, friend.GamestageText.Text, friend.DistanceToFriend.Text, friend.PartyStatus, friend.AllyStatus));
		Assert.Equal(("--", XUiC_PlayersListEntry.EnumPartyStatus.CanInvite, XUiC_PlayersListEntry.EnumAllyInviteStatus.NotFriend), (other.DistanceToFriend.Text, other.PartyStatus, other.AllyStatus));
		// The offline ally is the fourth row, with entity -1 and no kill count; every row after it
		// is empty.
		XUiC_PlayersListEntry offline = list.playerEntries[3];
		Assert.Equal((true, -1, "Gone", "--", XUiC_PlayersListEntry.EnumPartyStatus.GetInParty, XUiC_PlayersListEntry.EnumAllyInviteStatus.MyFriend), (offline.IsOffline, offline.EntityId, offline.PlayerName.Name, offline.ZombieKillsText.Text, offline.PartyStatus, offline.AllyStatus));
		Assert.All(list.playerEntries.Skip(4), e => Assert.Equal((-1, XUiC_PlayersListEntry.EnumAllyInviteStatus.Empty), (e.EntityId, e.AllyStatus)));

		// With default infested mode, the gamestages are 7 and 9, from levels 7 and 9 at one stage
		// per level.
		list.updatePlayersList();
		Assert.Equal(("7", "9"), (Row(171).GamestageText.Text, Row(172).GamestageText.Text));
	}
}
