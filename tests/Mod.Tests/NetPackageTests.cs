/*
 * Sends each of the mod's network packages through the shared ConnectionManager and checks what it
 * changes in the world, its entities and tile entities, and the mod's shared variables. Each test
 * starts a fresh world with TestWorld.Start, spawns or places what the package names, then sends
 * it. The tests treat SendToServer as the copy the server receives and SendPackage as the copy
 * clients receive. Most tests also send a package naming an id or position where nothing exists
 * and expect it to change nothing. Net.Sent records every package with its direction, so its
 * counts show which packages get passed on to clients.
 */
using UnityEngine;
using Xunit;

public class NetPackageTests
{
	/// <summary>
	/// Every test reaches the one shared connection manager through this; the Sent counts checked
	/// below assume TestWorld.Start leaves that list empty.
	/// </summary>
	static ConnectionManager Net => ConnectionManager.Instance;

	/// <summary>
	/// Builds a stack of count items of the given item type id, so Stack(2, 3) is three items of
	/// type 2.
	/// </summary>
	static ItemStack Stack(int type, int count) => new ItemStack(new ItemValue(type), count);

	[Fact]
	public void LootContainerOpen_FiresOnOtherLootOpen()
	{
		World world = TestWorld.Start();
		var npc = world.Spawn<EntityAlive>(5);
		// Entity 5 is the spawned NPC; the second package names id 99, where nothing is spawned,
		// and expecting exactly one fired event shows that package does nothing.
		Net.SendToServer(new NetPackageEntityLootContainerOpenRebirth().Setup(5));
		Net.SendToServer(new NetPackageEntityLootContainerOpenRebirth().Setup(99));
		Assert.Equal(new[] { MinEventTypes.onOtherLootOpen }, npc.FiredEvents);
	}

	[Fact]
	public void PrimeDetonator_PrimesOnServerThenClients()
	{
		World world = TestWorld.Start();
		var cop = world.Spawn<EntityZombieCopRebirth>(3);
		// On the server the package primes the cop and is passed on: Sent then holds the incoming
		// package first and, second, a copy going to clients with toServer false.
		Net.SendToServer(new NetPackageEntityPrimeDetonatorRebirth().Setup(cop));
		Assert.True(cop.isPrimed);
		Assert.Equal(2, Net.Sent.Count);
		Assert.False(Net.Sent[1].toServer);

		// Entity 4 is built but never spawned in the world, so the server can't find it and logs
		// that it discards the package.
		Net.SendToServer(new NetPackageEntityPrimeDetonatorRebirth().Setup(new EntityZombieCopRebirth { entityId = 4 }));
		Assert.Contains("Discarding NetPackageEntityPrimeDetonatorRebirth", Log.Lines);
	}

	[Fact]
	public void DespawnBackpack_EmptiesEverySlot()
	{
		World world = TestWorld.Start();
		var backpack = world.Spawn<Entity>(8);
		// Three slots with an empty stack in the middle, so emptying has to cope with slots that
		// are already empty.
		backpack.lootContainer = new TileEntityLootContainer(null) { items = new[] { Stack(2, 3), ItemStack.Empty.Clone(), Stack(4, 1) } };
		// Backpack 8 exists; id 9 does not, and that request must change nothing.
		Net.SendToServer(new NetPackageDespawnBackpackRebirth().Setup(8));
		Net.SendToServer(new NetPackageDespawnBackpackRebirth().Setup(9));
		Assert.All(backpack.lootContainer.items, s => Assert.True(s.IsEmpty()));
	}

	[Fact]
	public void ClearBagSlot_ClearsOnlyThatSlot()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayer>(1);
		// Index 0 holds one item, index 1 holds five.
		player.bag.SetSlots(new[] { Stack(2, 1), Stack(3, 5) });
		// Clears slot 1 of player 1; the second request names slot 7, past both slots, and slot 0
		// is expected to keep its single item.
		Net.SendToServer(new NetPackageClearBagSlot().Setup(1, 1));
		Net.SendToServer(new NetPackageClearBagSlot().Setup(1, 7));
		Assert.Equal(1, player.bag.GetSlots()[0].count);
		Assert.True(player.bag.GetSlots()[1].IsEmpty());
	}

	[Fact]
	public void VehicleHealth_SetsHealthAndStat()
	{
		World world = TestWorld.Start();
		var vehicle = world.Spawn<EntityAlive>(20);
		// Sent to clients, health 75 must land both in the Health field and in the health stat; id
		// 21 names no entity.
		Net.SendPackage(new NetPackageUpdateVehicleHealthRebirth().Setup(20, 75));
		Net.SendPackage(new NetPackageUpdateVehicleHealthRebirth().Setup(21, 10));
		Assert.Equal(75, vehicle.Health);
		Assert.Equal(75f, vehicle.Stats.Health.Value);
	}

	[Fact]
	public void ChickenHome_OnlyClientsTakeIt()
	{
		World world = TestWorld.Start();
		var chicken = world.Spawn<EntityAnimalChickenRebirth>(6);
		// The copy arriving at the server leaves the home at Vector3i.zero; only the client copy
		// moves it, negative coordinates included.
		Net.SendToServer(new NetPackageUpdateChickenHomeRebirth().Setup(new Vector3i(1, 2, 3), 6));
		Assert.Equal(Vector3i.zero, chicken.homePos);
		Net.SendPackage(new NetPackageUpdateChickenHomeRebirth().Setup(new Vector3i(-4, 5, 6), 6));
		Assert.Equal(new Vector3i(-4, 5, 6), chicken.homePos);
	}

	[Fact]
	public void UnregisterNavObject_RemovesTheIconAtThatPosition()
	{
		World world = TestWorld.Start();
		world.Spawn<EntityPlayerLocal>(1);
		var purge = new NavObjectClass { NavObjectClassName = "purge" };
		var icons = NavObjectManager.Instance.NavObjectList;
		icons.Add(new NavObject { NavObjectClass = purge, position = new Vector3(1f, 2f, 3f) });
		var other = new NavObject { NavObjectClass = purge, position = new Vector3(9f, 2f, 3f) };
		icons.Add(other);
		// Removal matches the class name and the exact position: the icon at (1, 2, 3) goes, while
		// the one of the same class at x 9 stays.
		Net.SendPackage(new NetPackageUnregisterNavObject().Setup("purge", 1f, 2f, 3f));
		Assert.Equal(new[] { other }, icons);
	}

	[Fact]
	public void SynchZombieInfo_ClientTakesTagsNameAndLoot()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombieSDX>(12);
		// Tags, display name and death loot list arrive as three strings and are copied as they
		// are onto the zombie.
		Net.SendPackage(new NetPackageSynchZombieInfoRebirth().Setup(12, "boss,feral", "zombieBoss", "lootBoss"));
		Assert.Equal("boss,feral", zombie.otherTags);
		Assert.Equal("zombieBoss", zombie.entityName);
		Assert.Equal("lootBoss", zombie.lootListOnDeath);
	}

	[Fact]
	public void CropAndCoopTicks_ReachClients()
	{
		World world = TestWorld.Start();
		var crop = world.Place(new TileEntityPlantGrowingRebirth(null), new Vector3i(17, 4, 2));
		var coop = world.Place(new TileEntityChickenCoopRebirth(null), new Vector3i(3, 4, -20));
		// Crop and coop each take their accumulated ticks at their own position; the third update
		// points at the origin, where nothing is placed, and must touch neither.
		Net.SendPackage(new NetPackageUpdatePlantedCropRebirth().Setup(0, new Vector3i(17, 4, 2), 1, 500UL));
		Net.SendPackage(new NetPackageUpdateCoopRebirth().Setup(0, new Vector3i(3, 4, -20), 1, 700UL));
		Net.SendPackage(new NetPackageUpdateCoopRebirth().Setup(0, new Vector3i(0, 0, 0), 1, 9UL));
		Assert.Equal(500UL, crop.AccumulatedTicks);
		Assert.Equal(700UL, coop.AccumulatedTicks);
	}

	[Fact]
	public void ContentCounts_ReachTheirTileEntities_WaterTankRelaysToClients()
	{
		World world = TestWorld.Start();
		var plot = world.Place(new TileEntityFarmPlotRebirth(null), new Vector3i(1, 1, 1));
		var light = world.Place(new TileEntityManualLightRebirth(null), new Vector3i(2, 1, 1));
		var tank = world.Place(new TileEntityWaterTankRebirth(null), new Vector3i(3, 1, 1));
		Net.SendToServer(new NetPackageUpdateFarmPlotRebirth().Setup(0, new Vector3i(1, 1, 1), 4));
		Net.SendPackage(new NetPackageUpdateManualLightRebirth().Setup(0, new Vector3i(2, 1, 1), 7));
		// A light update aimed at the farm plot's position: neither the plot's water nor the
		// light's power may change from it.
		Net.SendToServer(new NetPackageUpdateManualLightRebirth().Setup(0, new Vector3i(1, 1, 1), 9));
		Net.SendToServer(new NetPackageUpdateWaterTankRebirth().Setup(0, new Vector3i(3, 1, 1), 5));
		Assert.Equal(4, plot.waterCount);
		Assert.Equal(7, light.powerCount);
		Assert.Equal(5, tank.waterCount);
		// Four packages sent plus one relay: of the server-side updates only the water tank's is
		// passed on, and it is the fifth entry, going to clients.
		Assert.Equal(5, Net.Sent.Count);
		Assert.IsType<NetPackageUpdateWaterTankRebirth>(Net.Sent[4].package);
		Assert.False(Net.Sent[4].toServer);
	}

	[Fact]
	public void LightLevels_ClientMeasuresSunAndBlockLight()
	{
		World world = TestWorld.Start();
		var plant = TestWorld.Block<BlockPlantGrowingRebirth>("plantedTestCrop");
		var pos = new Vector3i(5, 3, 5);
		world.blocks[pos] = new BlockValue(plant.blockID);
		world.ChunkClusters[0].SetLight(pos, Chunk.LIGHT_TYPE.SUN, 12);
		world.ChunkClusters[0].SetLight(pos, Chunk.LIGHT_TYPE.BLOCK, 4);
		// The server copy measures nothing, so sunLight stays 0; only the client copy reads the
		// sun 12 and block 4 light set at that block into the plant's block.
		Net.SendToServer(new NetPackageGetLightLevelsRebirth().Setup(0, pos));
		Assert.Equal(0, plant.sunLight);
		Net.SendPackage(new NetPackageGetLightLevelsRebirth().Setup(0, pos));
		Assert.Equal(12, plant.sunLight);
		Assert.Equal(4, plant.blockLight);
	}

	[Fact]
	public void HeatMap_SetsThePlayersChunkHeat()
	{
		World world = TestWorld.Start();
		var heat = new AIDirectorChunkEventComponent();
		world.aiDirector = new AIDirector();
		world.aiDirector.components.Add(heat);
		var hot = world.Spawn<EntityPlayer>(1);
		hot.position = new Vector3(20f, 5f, 40f);
		var cold = world.Spawn<EntityPlayer>(2);
		cold.position = new Vector3(200f, 5f, 40f);
		// Chunk data at the hot player's position gets the activity and cooldown that player
		// should receive.
		AIDirectorChunkData data = heat.GetChunkDataFromPosition(new Vector3i(20, 5, 40), true);
		data.ActivityLevel = 42f;
		data.cooldownDelay = 3.5f;
		Net.SendToServer(new NetPackageGetHeatMapValue().Setup(1));
		Net.SendToServer(new NetPackageGetHeatMapValue().Setup(2));
		Assert.Equal(42f, hot.Buffs.GetCustomVar("$ModHeatMapDetectionValue"));
		Assert.Equal(3.5f, hot.Buffs.GetCustomVar("$ModHeatMapDetectionCooldown"));
		// The -1 default would reveal a missing variable; expecting 0 shows the cold player, on a
		// chunk without data, gets the variable written as zero.
		Assert.Equal(0f, cold.Buffs.GetCustomVar("$ModHeatMapDetectionValue", -1f));
	}

	[Fact]
	public void SpawnEntity_JunkTurretsAroundTheEntity()
	{
		World world = TestWorld.Start();
		// The turret class is registered under a fixed id for this test only and removed before
		// the asserts, so a failing assert can't leave it in the shared list.
		EntityClass.list.Add(9301, new EntityClass { entityClassName = "ZalroDexJunkTurretSledgeGun", classname = typeof(EntityAlive) });
		var player = world.Spawn<EntityPlayer>(1);
		player.position = new Vector3(10f, 5f, 10f);
		Net.SendToServer(new NetPackageRebirthUtilitiesSpawnEntity().Setup(1, 4, 5));
		Net.SendToServer(new NetPackageRebirthUtilitiesSpawnEntity().Setup(1, 4, 6));
		Net.SendToServer(new NetPackageRebirthUtilitiesSpawnEntity().Setup(99, 4, 5));
		var turrets = world.Entities.list.FindAll(e => e.entityClass == 9301);
		EntityClass.list.Remove(9301);
		Assert.Equal(2, turrets.Count);
		// Each turret stands 2 units from the player, checked to three decimals, and carries
		// faction 1.
		Assert.All(turrets, t => Assert.Equal(2f, Vector3.Distance(t.position, player.position), 3));
		Assert.All(turrets, t => Assert.Equal(1f, ((EntityAlive)t).Buffs.GetCustomVar("$faction")));
	}

	[Fact]
	public void CheckSleeperVolumes_RedeemsKillsForSupplyDrops_HidesPurgeDisplayOutsidePois()
	{
		World world = TestWorld.Start();
		// Cleanup empties the manager's shared prefab lists so earlier tests leave no cleared
		// prefabs; it runs again after the sends so nothing is left for later tests.
		RebirthManager.Cleanup();
		RebirthVariables.purgeDisplay = true;
		var player = world.Spawn<EntityPlayer>(1);
		RebirthManager.ClearedPrefabs.Add(new RebirthManager.PrefabInfo { Name = "house", Kills = 125, Players = new System.Collections.Generic.Dictionary<int, string> { [1] = "p" } });
		// The same check twice: the totals expected below show the prefab's 125 kills counted
		// once, not twice.
		Net.SendToServer(new NetPackageCheckSleeperVolumes().Setup(1, 10));
		Net.SendToServer(new NetPackageCheckSleeperVolumes().Setup(1, 10));
		RebirthManager.Cleanup();
		// 125 kills turn into one supply drop with 25 kills left towards the next, and the purge
		// display is switched off since the player stands in no POI.
		Assert.Equal(125f, player.Buffs.GetCustomVar("$totalPurgeKills"));
		Assert.Equal(25f, player.Buffs.GetCustomVar("$purgeKills"));
		Assert.Equal(1f, player.Buffs.GetCustomVar("$purgeKillsIncrement"));
		Assert.Equal(1f, player.Buffs.GetCustomVar("$numSupplyDrops"));
		Assert.False(RebirthVariables.purgeDisplay);

		// A drop earned while one is still pending adds to it.
		RebirthManager.ClearedPrefabs.Add(new RebirthManager.PrefabInfo { Name = "shop", Kills = 110, Players = new System.Collections.Generic.Dictionary<int, string> { [1] = "p" } });
		Net.SendToServer(new NetPackageCheckSleeperVolumes().Setup(1, 10));
		RebirthManager.Cleanup();
		Assert.Equal(2f, player.Buffs.GetCustomVar("$numSupplyDrops"));
	}

	[Fact]
	public void PurgePrefabs_ClientGetsAnIconPerClearedAndDiscoveredPrefab()
	{
		World world = TestWorld.Start();
		RebirthManager.Cleanup();
		world.Spawn<EntityPlayerLocal>(1);
		RebirthManager.ClearedPrefabs.Add(new RebirthManager.PrefabInfo { Name = "house", Position = new Vector3(100f, 40f, 200f), Size = new Vector3(20f, 10f, 30f) });
		RebirthManager.DiscoveredPrefabs.Add(new RebirthManager.PrefabInfo { Name = "shop", Position = new Vector3(0f, 40f, 0f), Size = new Vector3(10f, 10f, 10f), Difficulty = 3 });
		Net.SendToServer(new NetPackageGetPurgePrefabs().Setup(1));
		// Asked twice, yet two icons are expected, so a repeated request adds no duplicates.
		Net.SendToServer(new NetPackageGetPurgePrefabs().Setup(1));
		RebirthManager.Cleanup();
		var icons = NavObjectManager.Instance.NavObjectList;
		Assert.Equal(2, icons.Count);
		Assert.Equal("purge_waypoint", icons[0].NavObjectClass.NavObjectClassName);
		// The icon sits at the prefab's centre in x and z with y kept: 100 + 20 / 2 = 110 and 200
		// + 30 / 2 = 215.
		Assert.Equal((110f, 40f, 215f), (icons[0].position.x, icons[0].position.y, icons[0].position.z));
		// A discovered prefab's icon class carries its difficulty, here 3.
		Assert.Equal("discovered_waypoint_3", icons[1].NavObjectClass.NavObjectClassName);
	}

	[Fact]
	public void PurgeSupplyDrops_DropComesAndThePlayerIsTold()
	{
		World world = TestWorld.Start();
		RebirthVariables.playerAirDrops.Clear();
		GameManager.TooltipsShown.Clear();
		var drops = new AIDirectorAirDropComponent();
		world.aiDirector = new AIDirector();
		world.aiDirector.components.Add(drops);
		var info = TestWorld.Item("ZalroDexInfo_Purge3SuppliesUpdate");
		var player = world.Spawn<EntityPlayerLocal>(1);
		player.position = new Vector3(5f, 1f, 5f);
		world.Spawn<EntityZombie>(2).position = new Vector3(30f, 1f, 5f);
		// Two drops are owed: the first request spawns one, then canSpawn is switched off so the
		// second request spawns nothing and the counts stay at one.
		player.Buffs.SetCustomVar("$numSupplyDrops", 2f);
		Net.SendToServer(new NetPackageCheckPurgeSupplyDrops().Setup(1));
		drops.canSpawn = false;
		Net.SendToServer(new NetPackageCheckPurgeSupplyDrops().Setup(1));
		Assert.Equal(1, drops.dropsSpawned);
		// The drop is recorded at the player's position, the info item goes into the bag, further
		// drops are flagged to be skipped, and the player is told by a tooltip.
		Assert.Equal(new[] { player.position }, RebirthVariables.playerAirDrops);
		Assert.Equal(1f, player.Buffs.GetCustomVar("$numSupplyDrops"));
		Assert.Equal(1f, player.Buffs.GetCustomVar("$numTotalSupplyDrops"));
		Assert.Equal(1, player.bag.GetItemCount(new ItemValue(info.Id)));
		Assert.True(RebirthVariables.skipSupplyDrops);
		Assert.Contains(GameManager.TooltipsShown, t => t.player == player && t.text.Contains("SUPPLIES"));
		RebirthVariables.playerAirDrops.Clear();
	}

	[Fact]
	public void OpenAndCloseTileEntity_OnePlayerAtATime()
	{
		World world = TestWorld.Start();
		RebirthVariables.accessedTileEntities.Clear();
		GameManager.TooltipsShown.Clear();
		var player = world.Spawn<EntityPlayerLocal>(1);
		var windows = LocalPlayerUI.GetUIForPlayer(player).windowManager;
		// Registers the window by the name the package opens, so IsWindowOpen can report it.
		windows.Add("looting", new GUIWindow());
		var pos = new Vector3i(20, 3, -7);
		var chest = world.Place(new TileEntityLootContainer(null), pos);
		// Player 1 opens the chest: the window opens, the chest is marked in use, and the shared
		// list records its position with owner 1.
		Net.SendToServer(new NetPackageOpenTileEntityRebirth().Setup(1, pos.x, pos.y, pos.z, "windowLooting", "looting", "open_chest"));
		Assert.True(windows.IsWindowOpen("looting"));
		Assert.True(chest.IsUserAccessing());
		Assert.Single(RebirthVariables.accessedTileEntities, a => a.location == pos && a.owner == 1);

		windows.Close("looting");
		// Player 2 asks for the chest player 1 still holds: no window opens, and the player is
		// told it can't be used.
		Net.SendToServer(new NetPackageOpenTileEntityRebirth().Setup(2, pos.x, pos.y, pos.z, "windowLooting", "looting", "open_chest"));
		Assert.False(windows.IsWindowOpen("looting"));
		Assert.Contains(GameManager.TooltipsShown, t => t.text == "ttNoInteractItem");

		// Closing by position frees the chest; an open request at the origin, where no tile entity
		// stands, records nothing.
		Net.SendToServer(new NetPackageCloseTileEntityRebirth().Setup(pos.x, pos.y, pos.z));
		Assert.Empty(RebirthVariables.accessedTileEntities);
		Net.SendToServer(new NetPackageOpenTileEntityRebirth().Setup(1, 0, 0, 0, "windowLooting", "looting", ""));
		Assert.Empty(RebirthVariables.accessedTileEntities);
	}

	[Fact]
	public void PickUpNpc_ServerDropsTheHireAndTheOwnerItsCompanion()
	{
		World world = TestWorld.Start();
		RebirthManager.Cleanup();
		var player = world.Spawn<EntityPlayer>(1);
		var npc = world.Spawn<EntityNPC>(42);
		player.Companions.Add(npc);
		// Records NPC 42 as a hire of player 1 in the manager's shared state.
		RebirthManager.AddHire(1, 42, "Bob", "npcBob", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		// Picking up 42 removes it from both the hires and the player's companions; 43 is no one's
		// hire and changes nothing.
		Net.SendToServer(new NetPackagePickUpNPCRebirth().Setup(42, 1));
		Net.SendToServer(new NetPackagePickUpNPCRebirth().Setup(43, 1));
		Assert.False(RebirthManager.hasHire(1, 42));
		Assert.Equal(0, player.Companions.Count);
		RebirthManager.Cleanup();
	}

	[Fact]
	public void SpawnVehicle_TheWreckBecomesItsVehicle()
	{
		World world = TestWorld.Start();
		EntityClass.list.Add(9401, new EntityClass { entityClassName = "vehicleTestVan", classname = typeof(EntityVehicleRebirth) });
		var pos = new Vector3i(12, 1, 30);
		// Placing the wreck block with rotation 1 creates its driveable loot container at that
		// position.
		world.SetBlockRPC(pos, new BlockValue(BlockTests.VanBlock().blockID) { rotation = 1 });
		var wreck = (TileEntityDriveableLootContainer)world.GetTileEntity(pos);
		wreck.GasPerc = 0.5f;
		var parts = new[] { new ItemValue(ItemClass.GetItemClass("resourceEngine").Id), ItemValue.None };
		// The second request names the origin, where there is no wreck, and must spawn no van.
		Net.SendToServer(new NetPackageSpawnVehicleRebirth().Setup("vehicleTestVan", parts, pos.x, pos.y, pos.z, 0f, 1));
		Net.SendToServer(new NetPackageSpawnVehicleRebirth().Setup("vehicleTestVan", parts, 0, 0, 0, 0f, 1));
		// The van is only looked for after the queued coroutines have run.
		GameManager.Instance.RunCoroutines();
		var van = (EntityVehicleRebirth)world.Entities.list.Find(e => e.entityClass == 9401);
		EntityClass.list.Remove(9401);
		// The van stands at the block's centre, 12 + 0.5 and 30 + 0.5, faces 90 degrees for
		// rotation 1, turns GasPerc 0.5 into fuelLevel 50, keeps the engine part, and the wreck
		// block and its tile entity are gone.
		Assert.Equal(new Vector3(12.5f, 1f, 30.5f), van.position);
		Assert.Equal(90f, van.rotation.y);
		Assert.Equal(1000, van.Health);
		Assert.Equal(50f, van.GetVehicle().fuelLevel);
		Assert.Equal(parts[0].type, van.itemValues[0].type);
		Assert.True(world.GetBlock(pos).isair);
		Assert.Null(world.GetTileEntity(pos));
	}

	[Fact]
	public void VehicleBag_SetsTheVehiclesSlots()
	{
		World world = TestWorld.Start();
		var van = world.Spawn<EntityVehicleRebirth>(30);
		// Slot counts come out 2, 0, 1 with the empty stack kept in place; id 31 names no vehicle.
		Net.SendPackage(new NetPackageVehicleUpdateBag().Setup(30, new[] { Stack(3, 2), ItemStack.Empty.Clone(), Stack(5, 1) }));
		Net.SendPackage(new NetPackageVehicleUpdateBag().Setup(31, new[] { Stack(3, 2) }));
		Assert.Equal(new[] { 2, 0, 1 }, System.Array.ConvertAll(van.bag.GetSlots(), s => s.count));
	}

	[Fact]
	public void VehiclePart_ServerSetsTheSlotAndTellsTheOtherClients()
	{
		World world = TestWorld.Start();
		var engine = TestWorld.Item("testVanEngineV8");
		var van = world.Spawn<EntityVehicleRebirth>(30);
		van.itemValues = new[] { ItemValue.None, ItemValue.None };
		// Slot 1 gets the item named by the last argument with quality 4 and use times 12.5; Sent
		// then holds the request and its relay to the other clients.
		Net.SendToServer(new NetPackageVehicleUpdatePartRebirth().Setup(1, 30, 1, 12.5f, 4, "testVanEngineV8"));
		Assert.Equal((engine.Id, (ushort)4, 12.5f), (van.itemValues[1].type, van.itemValues[1].Quality, van.itemValues[1].UseTimes));
		Assert.Equal(2, Net.Sent.Count);

		// A blank name clears slot 1 to ItemValue.None, and slot 5 lies past the two slots; the
		// two requests add three entries, so only one of them is relayed.
		Net.SendToServer(new NetPackageVehicleUpdatePartRebirth().Setup(1, 30, 1, 0f, 0, " "));
		Net.SendToServer(new NetPackageVehicleUpdatePartRebirth().Setup(1, 30, 5, 0f, 0, "testVanEngineV8"));
		Assert.Same(ItemValue.None, van.itemValues[1]);
		Assert.Equal(5, Net.Sent.Count);
	}

	internal static EntityNPCRebirth HiddenNpc(World world, int id, Vector3 position, bool mining)
	{
		// The NPC gets a model and a collider before it is spawned and then hidden; the mining
		// flag sets one job and clears the other, so each NPC has exactly one.
		var npc = new EntityNPCRebirth { entityId = id, position = position, emodel = new EModelBase() }.WithModel();
		npc.gameObject.AddComponent<BoxCollider>();
		world.SpawnEntityInWorld(npc);
		npc.HideNPC(true);
		npc.bMine = mining;
		npc.bRepair = !mining;
		return npc;
	}

	[Fact]
	public void UnhideNpc_ShowsTheHiddenNpcsThereForThatJob()
	{
		World world = TestWorld.Start();
		var miner = HiddenNpc(world, 61, new Vector3(3.5f, 60f, 3.5f), true);
		var repairer = HiddenNpc(world, 62, new Vector3(3.2f, 60f, 3.9f), false);
		var away = HiddenNpc(world, 63, new Vector3(9f, 60f, 3f), true);
		// Unhiding near (3.7, 60, 3.1) for the mining job shows the miner half a block away again,
		// while the repairer about as close stays hidden because its job differs.
		Net.SendPackage(new NetPackageUnhideNPC().Setup("mine", new Vector3(3.7f, 60f, 3.1f)));
		Assert.False(miner.Buffs.HasCustomVar("$FR_NPC_Hidden"));
		Assert.Equal(1f, repairer.Buffs.GetCustomVar("$FR_NPC_Hidden"));
		// With no job given, the repairer close to (3, 60, 3) shows too, while the miner six
		// blocks away stays hidden.
		Net.SendPackage(new NetPackageUnhideNPC().Setup("", new Vector3(3f, 60f, 3f)));
		Assert.False(repairer.Buffs.HasCustomVar("$FR_NPC_Hidden"));
		Assert.Equal(1f, away.Buffs.GetCustomVar("$FR_NPC_Hidden"));
	}
}
