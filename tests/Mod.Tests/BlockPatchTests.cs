/*
 * Tests block, tile-entity and UI patches on a small test world: crop harvest text, sleeping-bag
 * chunk observers, trader data saved and read, workstation animation, fuel grid, recipe queue and
 * screamer signal, loot commands near traders, quest reward loot and the turn-in window, and
 * recipe output to the player. Most tests start from TestWorld.Start() or TestUI.Load for a fresh
 * world or UI, then place blocks, tile entities and entities by hand. Static flags in
 * RebirthVariables, Time.time and EntityClass.list outlive a test, so tests that change them set
 * them back in finally.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BlockPatchTests
{
	/// <summary>
	/// A harvestable crop that drops _minCount foodCropCorn on harvest, with a bonus divisor of 2
	/// applied to the soil's fertility.
	/// </summary>
	static BlockCropsGrown Crop(string _name, int _minCount)
	{
		BlockCropsGrown crop = TestWorld.Block<BlockCropsGrown>(_name);
		crop.bonusHarvestDivisor = 2f;
		crop.itemsToDrop[EnumDropEvent.Harvest] = new List<Block.SItemDropProb> { new Block.SItemDropProb { name = "foodCropCorn", minCount = _minCount } };
		return crop;
	}

	[Fact]
	public void CropsActivationText_AddsFertilityAndPerks()
	{
		World world = TestWorld.Start();
		// The text takes the harvest count as {0} and the item name as {1}.
		Localization.texts["pickupCrops"] = "Harvest {0} {1}";
		Block soil = TestWorld.Block<Block>("fertileFarmPlot");
		// The soil sits right under the crop position, which is where the fertility is read from.
		soil.blockMaterial.FertileLevel = 5;
		var pos = new Vector3i(4, 10, 4);
		world.SetBlockRPC(pos - Vector3i.up, new BlockValue(soil.blockID));
		var player = new EntityPlayerLocal();
		player.Progression.SetLevel("perkLivingOffTheLand", 3);
		player.Progression.SetLevel("ZalroDexAchievementCrops", 3);

		// 2 dropped + 5 / 2 fertility + 2 + 2 from the perks (first list) or 1 + 2 (player crops).
		BlockCropsGrown corn = Crop("plantedCorn3Harvest", 2);
		// The 2.5 from fertility counts as 2, giving 2 + 2 + 4 = 8 here and 2 + 2 + 3 = 7 for the
		// crop named HarvestPlayer.
		Assert.Equal("Harvest 8 foodCropCorn", corn.GetActivationText(world, new BlockValue(corn.blockID), 0, pos, player));
		BlockCropsGrown playerCorn = Crop("plantedCorn3HarvestPlayer", 2);
		Assert.Equal("Harvest 7 foodCropCorn", playerCorn.GetActivationText(world, new BlockValue(playerCorn.blockID), 0, pos, player));
		// A crop dropping nothing on harvest shows no text.
		BlockCropsGrown empty = Crop("plantedEmpty3Harvest", 0);
		// With 0 dropped the text is null instead of a count of bonuses alone.
		Assert.Null(empty.GetActivationText(world, new BlockValue(empty.blockID), 0, pos, player));
	}

	[Fact]
	public void SleepingBag_AddsObserverOnSiblingCell()
	{
		World world = TestWorld.Start();
		BlockSleepingBag bag = TestWorld.Block<BlockSleepingBag>("sleepingBag");
		// Rotation 1 puts the observer on the cell at +x, (11, 5, 10); rotation 0 further down
		// puts it at +z, (0, 5, 1).
		var value = new BlockValue(bag.blockID) { rotation = 1 };

		bag.PlaceBlock(world, new BlockPlacement.Result { blockPos = new Vector3i(10, 5, 10), blockValue = value }, null);
		Assert.Equal(value, world.GetBlock(new Vector3i(10, 5, 10)));
		Assert.Equal(new Vector3(11, 5, 10), Assert.Single(GameManager.Instance.chunkObservers).position);
		// The server adds the observer itself and sends nothing.
		Assert.Empty(ConnectionManager.Instance.Sent);

		// A client asks the server, which adds the observer.
		ConnectionManager.Instance.isServer = false;
		bag.PlaceBlock(world, new BlockPlacement.Result { blockPos = new Vector3i(0, 5, 0), blockValue = new BlockValue(bag.blockID) }, null);
		// The client sends exactly one package, and it is that package which makes the second
		// observer appear.
		Assert.IsType<NetPackageAddChunkObserver>(Assert.Single(ConnectionManager.Instance.Sent).package);
		Assert.Equal(new Vector3(0, 5, 1), GameManager.Instance.chunkObservers[1].position);
	}

	[Fact]
	public void TraderData_MapsUnsetTraderTo100WithoutInventory()
	{
		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		// Two records are written back to back into one stream and read back in the same order.
		var trader = new TraderData { TraderID = 5, lastInventoryUpdate = 77 };
		trader.PrimaryInventory.Add(new ItemStack(new ItemValue(3), 4));
		trader.PrimaryInventory.Add(new ItemStack(new ItemValue(2), 1));
		trader.Write(writer);
		var unset = new TraderData { TraderID = 0, lastInventoryUpdate = 9 };
		unset.PrimaryInventory.Add(new ItemStack(new ItemValue(3), 4));
		unset.Write(writer);
		// Writing a TraderID of 0 changes the object itself to 100.
		Assert.Equal(100, unset.TraderID);

		stream.Position = 0;
		var reader = new BinaryReader(stream);
		var read = new TraderData();
		read.Read(TraderData.FileVersion, reader);
		Assert.Equal(5, read.TraderID);
		Assert.Equal(77UL, read.lastInventoryUpdate);
		Assert.Equal(new[] { 4, 1 }, read.PrimaryInventory.ConvertAll(s => s.count));
		var readUnset = new TraderData();
		readUnset.Read(TraderData.FileVersion, reader);
		// The unset record comes back as 100 with its update time, but with none of its inventory.
		Assert.Equal(100, readUnset.TraderID);
		Assert.Equal(9UL, readUnset.lastInventoryUpdate);
		Assert.Empty(readUnset.PrimaryInventory);
		// The whole stream is consumed, so reading uses exactly as many bytes as writing made.
		Assert.Equal(stream.Length, stream.Position);
	}

	/// <summary>
	/// A root with an animator, its child arrow with an animator, and an Audio object under the
	/// arrow, wrapped in BlockEntityData with its transform.
	/// </summary>
	static (BlockEntityData model, Animator[] animators, GameObject audio) Model()
	{
		var root = new GameObject("workstation");
		var arrow = new GameObject("arrow");
		var audio = new GameObject("Audio");
		root.transform.children.Add(arrow.transform);
		arrow.transform.children.Add(audio.transform);
		Animator[] animators = { root.AddComponent<Animator>(), arrow.AddComponent<Animator>() };
		return (new BlockEntityData { bHasTransform = true, transform = root.transform }, animators, audio);
	}

	[Fact]
	public void WorkstationAnimation_FollowsOnState()
	{
		World world = TestWorld.Start();
		BlockWorkstation forge = TestWorld.Block<BlockWorkstation>("animatedForge");
		forge.Properties.SetValue("HasAnim", "true");
		var pos = new Vector3i(1, 2, 3);

		var on = Model();
		// With meta 1 every animator in the model gets isOn true and the Audio object stays
		// active.
		forge.OnBlockEntityTransformAfterActivated(world, pos, 0, new BlockValue(forge.blockID) { meta = 1 }, on.model);
		Assert.All(on.animators, a => Assert.True(a.GetBool("isOn")));
		Assert.True(on.audio.activeSelf);

		var off = Model();
		// checkParticles finds the model through the first chunk cluster's block entities at the
		// position.
		world.ChunkClusters[0].blockEntities[pos] = off.model;
		forge.checkParticles(world, 0, pos, new BlockValue(forge.blockID) { meta = 0 });
		// With meta 0 isOn is set to false, not left unset, and the animators stay enabled while
		// the Audio object is hidden.
		Assert.All(off.animators, a => Assert.True(a.enabled && !a.GetBool("isOn") && a.bools.ContainsKey("isOn")));
		Assert.False(off.audio.activeSelf);

		// No model loaded at the position, or a block without animation: nothing changes.
		forge.checkParticles(world, 0, new Vector3i(9, 9, 9), new BlockValue(forge.blockID) { meta = 1 });
		var plain = Model();
		Block bench = TestWorld.Block<Block>("plainBench");
		bench.OnBlockEntityTransformAfterActivated(world, pos, 0, new BlockValue(bench.blockID) { meta = 1 }, plain.model);
		// A block without HasAnim leaves the animator without any bool and the Audio object as it
		// was.
		Assert.Empty(plain.animators[0].bools);
		Assert.True(plain.audio.activeSelf);
	}

	[Fact]
	public void CarLoot_CommandsAndTakeFollowContainerAndTraderArea()
	{
		World world = TestWorld.Start();
		// With looting inside trader areas off and trader areas protected, the area at (100, 0,
		// 100) blocks both actions.
		RebirthVariables.customLootTraderArea = false;
		RebirthVariables.customProtectTraderArea = true;
		world.TraderAreas.Add(new TraderArea(new Vector3i(100, 0, 100), new Vector3i(10, 10, 10)));
		BlockCarExplodeLoot trash = TestWorld.Block<BlockCarExplodeLoot>("cntTrashPile");
		// An SC_loot tag lets the block offer "take"; the item of the same name registered next is
		// what the player receives.
		trash.Properties.SetValue("FilterTags", "SC_loot");
		TestWorld.Item("cntTrashPile");
		var pos = new Vector3i(5, 1, 5);
		var value = new BlockValue(trash.blockID);
		world.SetBlockRPC(pos, value);
		var container = world.Place(new TileEntityLootContainer(null), pos);
		container.items = new[] { new ItemStack(new ItemValue(TestWorld.Item("resourceScrap").Id), 2) };
		var player = world.Spawn<EntityPlayerLocal>(1);

		// Search comes first and take second; take stays disabled while the container still holds
		// scrap and opens once its single slot is empty.
		Assert.Equal(new[] { "Search", "take" }, System.Array.ConvertAll(trash.GetBlockActivationCommands(world, value, 0, pos, player), c => c.text));
		Assert.False(trash.GetBlockActivationCommands(world, value, 0, pos, player)[1].enabled);
		Assert.True(trash.OnBlockActivated("Search", world, 0, pos, value, player));
		container.items = ItemStack.CreateArray(1);
		Assert.True(trash.GetBlockActivationCommands(world, value, 0, pos, player)[1].enabled);
		Assert.True(trash.HasBlockActivationCommands(world, value, 0, pos, player));

		// The take runs through a coroutine: after the queue runs the block is air and the player
		// holds one cntTrashPile.
		Assert.True(trash.OnBlockActivated("take", world, 0, pos, value, player));
		GameManager.Instance.RunCoroutines();
		Assert.True(world.GetBlock(pos).isair);
		Assert.Equal(1, player.inventory.GetItemCount(ItemClass.GetItem("cntTrashPile")));

		// Inside a trader's area nothing may be searched or taken.
		var traderPos = new Vector3i(101, 1, 101);
		// The second pile at (101, 1, 101) lies inside the trader area.
		world.SetBlockRPC(traderPos, value);
		Assert.False(trash.HasBlockActivationCommands(world, value, 0, traderPos, player));
		Assert.False(trash.OnBlockActivated("Search", world, 0, traderPos, value, player));
		Assert.False(trash.OnBlockActivated("take", world, 0, traderPos, value, player));
		GameManager.Instance.RunCoroutines();
		Assert.Equal(value, world.GetBlock(traderPos));
		// Each refused action shows the ttBelongsToTrader tooltip once, two in all.
		Assert.Equal(2, GameManager.TooltipsShown.FindAll(t => t.player == player && t.text == "ttBelongsToTrader").Count);

		// Car wrecks (SC_automotive) never offer "take".
		trash.Properties.SetValue("FilterTags", "SC_automotive");
		Assert.False(trash.GetBlockActivationCommands(world, value, 0, pos, player)[1].enabled);
	}

	[Fact]
	public void SecureLoot_HasLockCommandsAndHidesThemInTraderArea()
	{
		World world = TestWorld.Start();
		RebirthVariables.customLootTraderArea = false;
		world.TraderAreas.Add(new TraderArea(new Vector3i(100, 0, 100), new Vector3i(10, 10, 10)));
		BlockSecureLoot safe = TestWorld.Block<BlockSecureLoot>("cntGunSafe");
		// The safe has seven commands in this order; index 5, "trigger", is enabled.
		Assert.Equal(new[] { "Search", "lock", "unlock", "keypad", "pick", "trigger", "take" }, System.Array.ConvertAll(safe.cmds, c => c.text));
		Assert.True(safe.cmds[5].enabled);
		Assert.True(safe.HasBlockActivationCommands(world, new BlockValue(safe.blockID), 0, new Vector3i(5, 1, 5), null));
		// The same safe offers commands outside the trader area and none inside it, even with no
		// player given.
		Assert.False(safe.HasBlockActivationCommands(world, new BlockValue(safe.blockID), 0, new Vector3i(101, 1, 101), null));
	}

	[Fact]
	public void SiblingRemove_RemovesTheStoredObserver()
	{
		World world = TestWorld.Start();
		BlockSiblingRemove sibling = TestWorld.Block<BlockSiblingRemove>("bedSibling");
		// With no stored observer, removing the sibling block must not fail.
		RebirthVariables.chunkObserver = null;
		sibling.OnBlockRemoved(world, null, Vector3i.zero, new BlockValue(sibling.blockID));
		RebirthVariables.chunkObserver = GameManager.Instance.AddChunkObserver(Vector3.zero, false, 3, -1);
		GameManager.Instance.AddChunkObserver(Vector3.one, false, 3, -1);
		sibling.OnBlockRemoved(world, null, Vector3i.zero, new BlockValue(sibling.blockID));
		// Only the observer stored in chunkObserver is removed; the one added next to it stays.
		Assert.Equal(Vector3.one, Assert.Single(GameManager.Instance.chunkObservers).position);
		RebirthVariables.chunkObserver = null;
	}

	[Fact]
	public void FuelGrid_SoundsOnlyOnChangeAndNotForSilentBlocks()
	{
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		World world = GameManager.Instance.World;
		var grid = TestUI.Window(xui, "workstation_forge").GetChildByType<XUiC_WorkstationFuelGrid>();
		BlockWorkstation forge = TestWorld.Block<BlockWorkstation>("forgeFuel");
		BlockWorkstation still = TestWorld.Block<BlockWorkstation>("silentStill");
		// A HasAnim value of skipBurningSound keeps the still silent while it burns.
		still.Properties.SetValue("HasAnim", "skipBurningSound");
		var forgePos = new Vector3i(3, 1, 3);
		var stillPos = new Vector3i(6, 1, 3);
		world.SetBlockRPC(forgePos, new BlockValue(forge.blockID));
		world.SetBlockRPC(stillPos, new BlockValue(still.blockID));
		var forgeTe = world.Place(new TileEntityWorkstation(null), forgePos);
		Audio.Manager.Played.Clear();

		grid.WorkstationData = new XUiM_Workstation(forgeTe);
		// The locked stack is unlocked again by TurnOff.
		grid.itemControllers[0].LockStack();
		grid.TurnOn();
		// The second TurnOn while already burning adds no sound, so the forge plays exactly one
		// burn and one fire-die sound.
		grid.TurnOn();
		Assert.True(forgeTe.IsBurning);
		Assert.Equal(grid.turnOff, grid.onOffLabel.ViewComponent.Text);
		Assert.Equal(grid.flameOnColor, grid.flameIcon.ViewComponent.Color);
		grid.TurnOff();
		Assert.False(forgeTe.IsBurning || grid.itemControllers[0].StackLock);
		Assert.Equal(grid.turnOn, grid.onOffLabel.ViewComponent.Text);
		// Each change also switches the label between turnOff and turnOn and the flame icon
		// colour.
		Assert.Equal(new[] { "forge_burn_fuel", "forge_fire_die" }, Audio.Manager.Played);

		var stillTe = world.Place(new TileEntityWorkstation(null), stillPos);
		grid.WorkstationData = new XUiM_Workstation(stillTe);
		grid.TurnOn();
		Assert.True(stillTe.IsBurning);
		grid.TurnOff();
		Assert.Equal(grid.flameOffColor, grid.flameIcon.ViewComponent.Color);
		// The silent still burns and stops with no new sound, so the count stays at the forge's 2.
		Assert.Equal(2, Audio.Manager.Played.Count);
	}

	/// <summary>
	/// Registers a quest of the given tier in the player's journal and an item with one group and
	/// the given tags, then runs SetupReward on a reward worth 40 with no icon.
	/// </summary>
	static RewardLootItem Reward(EntityPlayer _player, int _tier, string _item, string _group, string _tags = "")
	{
		string id = "rewardQuestTier" + _tier;
		QuestClass.s_Quests[id] = new QuestClass { ID = id, DifficultyTier = _tier };
		var quest = new Quest(id);
		_player.QuestJournal.AddQuest(quest);
		ItemClass item = TestWorld.Item(_item);
		item.Groups = new[] { _group };
		item.ItemTags = FastTags<TagGroup.Global>.Parse(_tags);
		var reward = new RewardLootItem { OwnerQuest = quest, Value = "40", Icon = "none", Item = new ItemStack(new ItemValue(item.Id), 1) };
		reward.SetupReward();
		return reward;
	}

	[Fact]
	public void RewardLoot_PurgeGivesBonusesAndEveryRewardGetsItsIcon()
	{
		var player = new EntityPlayerLocal();
		// 10 bought + 5 from a worn Daring Adventurer helmet: every bonus roll succeeds.
		player.Progression.SetLevel("perkDaringAdventurer", 10);
		var helmet = new ItemValue(TestWorld.Item("armorLuckyHat").Id);
		// The helmet carries its own level 5 of perkDaringAdventurer, active, on top of the 10
		// bought.
		helmet.SetMetadata("bonus", "perkDaringAdventurer", TypedMetadataValue.TypeTag.String);
		helmet.SetMetadata("level", 5, TypedMetadataValue.TypeTag.Integer);
		helmet.SetMetadata("active", 2, TypedMetadataValue.TypeTag.Integer);
		player.equipment.SetSlotItem(0, helmet);
		RebirthVariables.customScenario = "purge";
		try
		{
			RewardLootItem armor = Reward(player, 3, "armorClothHelmet", "Clothing");
			// A bonus from this core list gets level 2; any other perk gets level 1.
			var core = new[] { "perkMeleeDamage", "perkSexualTrex", "perkMiner69r", "perkMotherLode", "perkRuleOneCardio", "perkParkour", "perkDodge", "perkPackMule" };
			string bonus = (string)armor.Item.itemValue.GetMetadata("bonus");
			Assert.StartsWith("perk", bonus);
			Assert.Equal(System.Array.IndexOf(core, bonus) >= 0 ? 2 : 1, armor.Item.itemValue.GetMetadata("level"));
			Assert.Equal(2, armor.Item.itemValue.GetMetadata("active"));
			// A Clothing reward gets the shirt icon from the item atlas, and its loot game stage
			// is the reward value, 40.
			Assert.Equal(("ui_game_symbol_shirt", "ItemIconAtlas", 40), (armor.Icon, armor.IconAtlas, armor.LootGameStage));

			RewardLootItem pistol = Reward(player, 3, "gunPistolReward", "Ammo/Weapons", "ranged");
			// A ranged weapon gets an aura from weaponAura instead of a perk, at level 2 and
			// active 1, with the knife icon.
			Assert.Contains((string)pistol.Item.itemValue.GetMetadata("bonus"), RebirthVariables.weaponAura);
			Assert.Equal(("aura", 2, 1), ((string)pistol.Item.itemValue.GetMetadata("type"), (int)pistol.Item.itemValue.GetMetadata("level"), (int)pistol.Item.itemValue.GetMetadata("active")));
			Assert.Equal("ui_game_symbol_knife", pistol.Icon);

			// Tier 1 rewards, ammo and groups without an icon stay plain.
			Assert.False(Reward(player, 1, "armorClothBoots", "Clothing").Item.itemValue.HasMetadata("bonus"));
			// The group Odd has no icon, so Icon stays "none".
			RewardLootItem ammo = Reward(player, 3, "ammo9mmReward", "Odd", "ranged,ammo");
			Assert.False(ammo.Item.itemValue.HasMetadata("bonus"));
			Assert.Equal("none", ammo.Icon);

			RebirthVariables.customScenario = "none";
			// Outside the purge no bonus is added, but the Clothing icon is still set.
			RewardLootItem plain = Reward(player, 3, "armorClothGloves", "Clothing");
			Assert.False(plain.Item.itemValue.HasMetadata("bonus"));
			Assert.Equal("ui_game_symbol_shirt", plain.Icon);
		}
		finally
		{
			RebirthVariables.customScenario = "none";
		}
	}

	[Fact]
	public void TurnInRewards_LevelGatesChoicesAndPreselectsASingleOne()
	{
		RebirthVariables.customScenario = "none";
		XUi xui = TestUI.Load(out EntityPlayerLocal player);
		var window = (XUiC_QuestTurnInRewardsWindow)TestUI.Window(xui, "questTurnIn");
		player.Progression.SetLevel("perkDaringAdventurer", 1);
		QuestClass.s_Quests["turnInQuest"] = new QuestClass { ID = "turnInQuest", RewardChoicesCount = 3 };
		var quest = new Quest("turnInQuest");
		// Adds a reward to the quest with its index and whether it counts as a choice.
		BaseReward Add(string _id, int _index, bool _chosen)
		{
			var reward = new BaseReward { ID = _id, RewardIndex = _index, isChosenReward = _chosen };
			quest.Rewards.Add(reward);
			return reward;
		}
		BaseReward xp = Add("xp", 0, false);
		BaseReward perks = Add("groupFRPerks", 1, true);
		BaseReward expertise = Add("groupExpertiseXPQuestBundle", 2, true);
		BaseReward blueprint = Add("ZalroDexGeneticBlueprintTier1", 4, true);
		BaseReward dukes = Add("dukes", 3, true);
		window.currentQuest = quest;
		System.Func<BaseReward[]> bound = () => System.Array.ConvertAll(window.entryList, e => e.Reward);

		// Level 1: the expertise bundle (2) and the perk group (3) stay hidden; sorted by index.
		window.SetupOptions();
		// rewardList is sorted by RewardIndex: xp 0, dukes 3, blueprint 4; only the chosen ones
		// are bound to entries, so the third of three slots stays empty.
		Assert.Equal(new[] { xp, dukes, blueprint }, window.rewardList);
		Assert.Equal(new[] { dukes, blueprint, null }, bound());
		Assert.Equal(2, window.optionCount);
		Assert.Null(window.SelectedEntry);
		// With two options and none picked, nothing is selected and the cursor starts on the first
		// entry.
		Assert.Same(window.entryList[0], xui.CursorElement);

		// In the purge the perk group opens at level 2 and the bundle has no gate; only 3 fit.
		player.Progression.SetLevel("perkDaringAdventurer", 2);
		RebirthVariables.customScenario = "purge";
		try
		{
			window.SetupOptions();
		}
		finally
		{
			RebirthVariables.customScenario = "none";
		}
		// The three slots take perks, expertise and dukes, sorted by index; the blueprint at index
		// 4 is left out.
		Assert.Equal(new[] { perks, expertise, dukes }, bound());
		window.entryList[1].Pressed(0);
		// Pressing the second entry makes it the only selected one.
		Assert.Equal(new[] { window.entryList[1] }, window.selectedEntryList);

		// One choice is picked for the player.
		QuestClass.s_Quests["turnInQuest"].RewardChoicesCount = 1;
		window.SetupOptions();
		Assert.Equal(1, window.optionCount);
		Assert.Same(window.entryList[0], window.SelectedEntry);
		// With a single choice the first entry is selected and marked chosen without any press.
		Assert.True(window.entryList[0].Chosen);
	}

	/// <summary>
	/// A queued recipe with its output count, how many to make, and the time for one, with the full
	/// time still left.
	/// </summary>
	static RecipeQueueItem Queued(string _item, int _count, short _multiplier, float _craftTime)
	{
		return new RecipeQueueItem { Recipe = new Recipe { itemValueType = TestWorld.Item(_item).Id, count = _count }, Multiplier = _multiplier, OneItemCraftTime = _craftTime, CraftingTimeLeft = _craftTime };
	}

	[Fact]
	public void RecipeQueue_OwedTimeMakesSeveralAndCarriesOver()
	{
		TestWorld.Start();
		TestWorld.Item("resourceWood");
		TestWorld.Item("plankQueue").Properties.SetValue("OutputItems", "resourceWood:2");
		var station = new TileEntityWorkstation(null);
		station.queue = new[] { Queued("nailQueue", 1, 1, 4f), Queued("plankQueue", 2, 3, 5f) };
		// Counts the given item in the station's output slots.
		int Count(string _item) => ItemStack.CountIn(station.output, ItemClass.GetItem(_item));

		// 12 seconds on a 5 second plank: -7 makes one (-2), which makes another (3 left).
		station.HandleRecipeQueue(12f);
		// Two planks made of count 2 give 4 planks and 4 wood, as each plank also gives
		// resourceWood:2; the multiplier drops from 3 to 1 with 3 seconds left.
		Assert.Equal((4, 4, 1, 3f), (Count("plankQueue"), Count("resourceWood"), (int)station.queue[1].Multiplier, station.queue[1].CraftingTimeLeft));
		// The last plank leaves 4 over, which is dropped: the nails start on their full time.
		station.HandleRecipeQueue(4f);
		// The nails then sit in slot 1, the queue having shifted, with their full 4 seconds.
		Assert.Equal(6, Count("plankQueue"));
		Assert.Equal(("nailQueue", 4f), (station.queue[1].Recipe.GetName(), station.queue[1].CraftingTimeLeft));

		// Open, or needing its fire (module 3) while cold: nothing is made.
		station.bUserAccessing = true;
		station.HandleRecipeQueue(10f);
		station.bUserAccessing = false;
		station.isModuleUsed[3] = true;
		station.HandleRecipeQueue(10f);
		Assert.Equal(0, Count("nailQueue"));
		station.isBurning = true;
		station.HandleRecipeQueue(5f);
		// Once burning, 5 seconds covers the 4-second nail: one is made and the slot is cleared to
		// a null recipe.
		Assert.Equal(1, Count("nailQueue"));
		Assert.Null(station.queue[1].Recipe);

		// With the output full the item waits, its time still owed.
		station.output = new[] { new ItemStack(ItemClass.GetItem("resourceWood"), 1) };
		station.queue = new[] { Queued("plankQueue", 2, 1, 5f) };
		station.HandleRecipeQueue(6f);
		// The item is not made, so the multiplier stays at 1 and the time owed is 5 - 6 = -1.
		Assert.Equal((1, -1f), ((int)station.queue[0].Multiplier, station.queue[0].CraftingTimeLeft));
	}

	[Fact]
	public void RecipeStackOutput_CraftsRepairsAndStopsWhenFull()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(1);
		TestWorld.Item("resourceClothOut");
		TestWorld.Item("bandageOut").Properties.SetValue("OutputItems", "resourceClothOut");
		ItemClass axe = TestWorld.Item("toolAxeOut");
		axe.HasQuality = true;
		// A recipe for two bandageOut, whose item also outputs one resourceClothOut.
		var stack = new XUiC_RecipeStack { xui = LocalPlayerUI.GetUIForPlayer(player).xui, recipe = new Recipe { itemValueType = TestWorld.Item("bandageOut").Id, count = 2 } };
		Audio.Manager.Played.Clear();

		Assert.True(stack.outputStack());
		// Two bandages and one cloth reach the inventory, with one completion sound.
		Assert.Equal((2, 1), (player.inventory.GetItemCount(ItemClass.GetItem("bandageOut")), player.inventory.GetItemCount(ItemClass.GetItem("resourceClothOut"))));
		Assert.Equal(new[] { "craft_complete_item" }, Audio.Manager.Played);

		stack.recipe = new Recipe { itemValueType = axe.Id };
		stack.outputQuality = 3;
		stack.playSound = false;
		// The axe comes out at the set quality 3, with no sound requested.
		Assert.True(stack.outputStack());
		Assert.Equal(3, System.Array.Find(player.inventory.items, i => i != null && i.itemValue.type == axe.Id).itemValue.Quality);

		// A repair gives the item back with its uses restored.
		player.inventory.Clear();
		stack.originalItem = new ItemValue(axe.Id) { UseTimes = 50f };
		stack.amountToRepair = 30;
		Assert.True(stack.outputStack());
		// Repairing 30 of 50 uses gives back the axe at 20, then clears the repair amount and the
		// original item.
		Assert.Equal(20f, player.inventory.items[0].itemValue.UseTimes);
		Assert.Equal((0, true), (stack.amountToRepair, stack.originalItem.IsEmpty()));

		// No room anywhere: nothing is given.
		System.Array.Fill(player.inventory.items, new ItemStack(ItemClass.GetItem("resourceClothOut"), 1));
		// Every slot of both inventory and bag holds cloth, so the axe finds no room.
		System.Array.Fill(player.bag.items, new ItemStack(ItemClass.GetItem("resourceClothOut"), 1));
		Assert.False(stack.outputStack());
		Assert.True(stack.isInventoryFull);
		Assert.Equal(0, player.inventory.GetItemCount(ItemClass.GetItem("toolAxeOut")));
	}

	[Fact]
	public void Workstation_SixteenOutputSlots_BurningSignalCallsAScreamerAndMarksWhoIsNear()
	{
		World world = TestWorld.Start();
		Assert.Equal(16, new TileEntityWorkstation(null).output.Length);
		// Class 9900 lets the signal spawn a screamer; it is removed in finally so other tests
		// keep the list as it was.
		EntityClass.list.Add(9900, new EntityClass { entityClassName = "zombieScreamerSignal", classname = typeof(EntityZombieScreamerRebirth) });
		try
		{
			BlockWorkstation signal = TestWorld.Block<BlockWorkstation>("ZalroDexScreamerSignalTier1");
			BlockWorkstation forge = TestWorld.Block<BlockWorkstation>("forgeNoSignal");
			var pos = new Vector3i(200, 50, 200);
			world.SetBlockRPC(pos, new BlockValue(signal.blockID));
			world.SetBlockRPC(new Vector3i(0, 50, 0), new BlockValue(forge.blockID));
			var station = world.Place(new TileEntityWorkstation(null), pos);
			var other = world.Place(new TileEntityWorkstation(null) { isBurning = true }, new Vector3i(0, 50, 0));
			var near = world.Spawn<EntityPlayerLocal>(1);
			// From the signal at (200, 50, 200) the near player is about 112 away, the far one 200
			// and the NPC about 71: the buff reaches the first and the NPC only.
			near.position = new Vector3(300f, 60f, 250f);
			var far = world.Spawn<EntityPlayer>(2);
			far.position = new Vector3(400f, 50f, 200f);
			var npc = world.Spawn<EntityNPCRebirth>(3);
			npc.position = new Vector3(150f, 40f, 150f);
			// A check time far in the past with Time at 0 lets the first burning tick call a
			// screamer.
			RebirthVariables.screamerCheck = -100f;
			Time.time = 0f;

			// Cold, or not a signal: nothing.
			station.UpdateTick(world);
			// The forge burns but is no signal block, so it calls nothing.
			other.UpdateTick(world);
			Assert.Empty(world.Entities.list.FindAll(e => e is EntityZombieScreamerRebirth));

			station.isBurning = true;
			station.UpdateTick(world);
			var screamer = (EntityZombieScreamerRebirth)Assert.Single(world.Entities.list, e => e is EntityZombieScreamerRebirth);
			// The screamer is sent to investigate the signal's own position.
			Assert.Equal(new Vector3(200f, 50f, 200f), screamer.investigatePos);
			Assert.True(near.Buffs.HasBuff("ZalroDexScreamerSignalActive") && npc.Buffs.HasBuff("ZalroDexScreamerSignalActive"));
			Assert.False(far.Buffs.HasBuff("ZalroDexScreamerSignalActive"));

			// At most once in 10 seconds.
			Time.time = 5f;
			station.UpdateTick(world);
			// Five seconds after the call a tick adds no second screamer.
			Assert.Single(world.Entities.list, e => e is EntityZombieScreamerRebirth);
		}
		finally
		{
			EntityClass.list.Dict.Remove(9900);
			Time.time = 0f;
		}
	}
}
