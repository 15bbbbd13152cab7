/*
 * Runs world, spawning, sky and console code through short scripted scenarios and checks the state
 * they leave behind. Most tests start a world with TestWorld.Start, register test entity classes,
 * blocks or groups under high ids or test names, and set global RebirthVariables, GameStats and
 * GamePrefs values, undoing most of them in finally so later tests begin from defaults. Shared
 * helpers keep setup short: Evaluate wraps NCalc arguments, Volume builds a three-point sleeper
 * volume over a tiered prefab, and Director wires a horde component to a player-management
 * component. Times are world ticks, which the tests count as 24000 per day and 1000 per hour.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldPatchTests
{
	[Fact]
	public void ChallengeJournalEvent_RedeemsReadyAutoredeemChallengesOfSelf()
	{
		// A fresh QuestEventManager means CompletedChallenges holds only what this event adds.
		QuestEventManager.Current = new QuestEventManager();
		var player = new EntityPlayer();
		Challenges.Challenge Add(string tags, Challenges.Challenge.ChallengeStates state)
		{
			var challenge = new Challenges.Challenge { ChallengeClass = new Challenges.ChallengeClass { Tags = FastTags<TagGroup.Global>.Parse(tags) }, ChallengeState = state };
			player.challengeJournal.Challenges.Add(challenge);
			return challenge;
		}
		// Only auto is both tagged autoredeem and Completed; manual lacks the tag and notReady is
		// still Active.
		var auto = Add("basic,autoredeem", Challenges.Challenge.ChallengeStates.Completed);
		var manual = Add("basic", Challenges.Challenge.ChallengeStates.Completed);
		var notReady = Add("autoredeem", Challenges.Challenge.ChallengeStates.Active);

		// The event goes through a separate ChallengeJournal instance, yet the challenges redeemed
		// are the ones on the player passed as Self.
		new ChallengeJournal().FireEvent(MinEventTypes.onSelfBuffStart, new MinEventParams { Self = player });

		Assert.Equal(Challenges.Challenge.ChallengeStates.Redeemed, auto.ChallengeState);
		Assert.Equal(Challenges.Challenge.ChallengeStates.Completed, manual.ChallengeState);
		Assert.Equal(Challenges.Challenge.ChallengeStates.Active, notReady.ChallengeState);
		Assert.Equal(new[] { auto.ChallengeClass }, QuestEventManager.Current.CompletedChallenges);
	}

	[Fact]
	public void EntityFactoryTypeLookup_KnownNamesAndSlowLookup()
	{
		Assert.Equal(typeof(EntityZombie), EntityFactory.GetEntityType("EntityZombie"));
		Assert.Equal(typeof(RebirthModApi), EntityFactory.GetEntityType("RebirthModApi"));
		// An unknown name returns null after logging a slow-lookup line that names it.
		Assert.Null(EntityFactory.GetEntityType("EntityNoSuchClass"));
		Assert.Contains("GetEntityType slow lookup for EntityNoSuchClass", Log.Lines);
	}

	[Fact]
	public void ChunkToProvide_FirstUnloadedOfClusterZero_ThenLastRequested()
	{
		var world = new World();
		var manager = new ChunkManager(world);
		// Keys are built from three coordinates; loaded gets a chunk below, while missing and
		// otherCluster stay unloaded.
		long loaded = WorldChunkCache.MakeChunkKey(0, 0, 0);
		long otherCluster = WorldChunkCache.MakeChunkKey(1, 0, 1);
		long missing = WorldChunkCache.MakeChunkKey(2, 0, 0);
		world.ChunkCache.AddChunkSync(new Chunk { X = 0, Z = 0 });
		foreach (long key in new[] { loaded, otherCluster, missing })
		{
			manager.m_AllChunkPositions.Add(key);
		}
		// otherCluster, whose third coordinate is 1, is unloaded as well but is not the key
		// returned.
		Assert.Equal(missing, manager.GetNextChunkToProvide());

		world.ChunkCache.AddChunkSync(new Chunk { X = 2, Z = 0 });
		HashSetList<long> requested = world.ChunkCache.ChunkProvider.GetRequestedChunks();
		// Once missing is loaded, requested chunks are handed out last-added first, 12 then 11,
		// with each call taking one; an empty list gives long.MaxValue.
		requested.Add(11L);
		requested.Add(12L);
		Assert.Equal(12L, manager.GetNextChunkToProvide());
		Assert.Equal(11L, manager.GetNextChunkToProvide());
		Assert.Equal(long.MaxValue, manager.GetNextChunkToProvide());

		// Without a chunk cache the result is long.MaxValue as well.
		world.ChunkCache = null;
		Assert.Equal(long.MaxValue, manager.GetNextChunkToProvide());
	}

	[Fact]
	public void FullMapUpdate_ColoursTopBlockPastDecorationAndWater()
	{
		var stone = Block.Register("testMapStone", new Block { MapColor = new Color(0.5f, 0.5f, 0.5f) });
		var grass = Block.Register("testMapGrass", new Block { MapColor = new Color(0f, 1f, 0f), IsTerrainDecoration = true });
		// Column x 0 holds bare stone, x 1 holds a grass decoration on stone, and x 2 holds only
		// water at the height map's level 10.
		var chunk = new Chunk();
		chunk.SetBlockRaw(0, 8, 0, new BlockValue(stone.blockID));
		chunk.SetBlockRaw(1, 8, 0, new BlockValue(stone.blockID));
		chunk.SetBlockRaw(1, 9, 0, new BlockValue(grass.blockID));
		chunk.water[new Vector3i(2, 10, 0)] = new WaterValue(1);
		chunk.m_HeightMap[2] = 10;
		var done = new List<Chunk>();
		// The handler is unregistered right after the update and before the asserts, so a failing
		// assert cannot leave it attached to the shared event.
		ModEvents.CalcChunkColorsDone.RegisterHandler(done.Add);

		chunk.updateFullMap();

		ModEvents.CalcChunkColorsDone.UnregisterHandler(done.Add);
		Assert.Equal(stone.MapColor.ToColor5(), chunk.mapColors[0]);
		// Grass is passed over as a decoration, so column 1 takes the stone colour under it.
		Assert.Equal(stone.MapColor.ToColor5(), chunk.mapColors[1]);
		// Water on top gives the liquid colour.
		Assert.Equal(BlockLiquidv2.Color.ToColor5(), chunk.mapColors[2]);
		Assert.False(chunk.bMapDirty);
		Assert.Equal(new[] { chunk }, done);
	}

	static object Evaluate(string name, params string[] args)
	{
		// Each string becomes an NCalc expression; Result stays null when the evaluator does not
		// handle the name.
		var call = new NCalc.FunctionArgs { Parameters = System.Array.ConvertAll(args, a => new NCalc.Expression(a)) };
		XmlPatchConditionEvaluator.NCalcEvaluateFunction(name, call, true);
		return call.Result;
	}

	[Fact]
	public void XmlPatchConditions_EditingAndScenario()
	{
		string scenario = RebirthVariables.customScenario;
		try
		{
			GamePrefs.Values[EnumGamePrefs.GameMode] = GameModeEditWorld.TypeName;
			// Names match regardless of case: IsEditing and isediting both resolve.
			Assert.Equal(true, Evaluate("IsEditing"));
			Assert.Equal(false, Evaluate("isnotediting"));
			GamePrefs.Values[EnumGamePrefs.GameMode] = "GameModeSurvival";
			Assert.Equal(false, Evaluate("isediting"));

			RebirthVariables.customScenario = "purge";
			// The argument is trimmed, so ' purge ' matches, but it is compared with case, so
			// 'Purge' differs from purge and not_rebirth_scenario is true.
			Assert.Equal(true, Evaluate("rebirth_scenario", "' purge '"));
			Assert.Equal(true, Evaluate("not_rebirth_scenario", "'Purge'"));
			// Two arguments, or an argument that is not a string, throw ArgumentException.
			Assert.Throws<System.ArgumentException>(() => Evaluate("rebirth_scenario", "'purge'", "'none'"));
			Assert.Throws<System.ArgumentException>(() => Evaluate("rebirth_scenario", "3"));
			Assert.Null(Evaluate("some_game_function", "1"));
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			GamePrefs.Values.Remove(EnumGamePrefs.GameMode);
		}
	}

	const string BiomesXml = @"<worldgeneration>
  <biomemap id=""1"" name=""snow""/><biomemap id=""3"" name=""desert""/>
  <biomes><biome name=""snow"" biomemapcolor=""#FFFFFF""/><biome name=""desert"" biomemapcolor=""#FFE477""/></biomes>
  <pois>
    <poi name=""City Asphalt"" poimapcolor=""#404040"" blockname=""testAsphalt"" smoothness=""-3"" ypos=""-1"">
      <blockontop blockname=""carsRandomHelperBiome"" prob=""0.03""/>
      <blockontop blockname=""testAsphalt"" prob=""0.5"" offset=""1""/>
      <decal texture=""4"" face=""0"" prob=""0.25""/>
    </poi>
    <poi name=""Country Road Asphalt"" poimapcolor=""#808080""><blockontop blockname=""carsRandomHelperBiome"" prob=""0.03""/></poi>
  </pois>
</worldgeneration>";

	[Fact]
	public void BiomesRead_RoadsideCarsScaleWithDensity_BiomeWithoutMapEntryThrows()
	{
		// "150" scales the roadside car chances by 1.5 in the expectations below.
		string density = RebirthVariables.customVehicleDensityMultiplier;
		Block asphalt = TestWorld.Block<Block>("testAsphalt");
		try
		{
			RebirthVariables.customVehicleDensityMultiplier = "150";
			var biomes = new WorldBiomes(System.Xml.Linq.XDocument.Parse(BiomesXml), true);
			// Biomes are indexed by biomemap id and by biomemapcolor, here #FFFFFF read as
			// 0xFFFFFF.
			Assert.Equal("desert", biomes.m_Id2BiomeArr[3].m_sBiomeName);
			Assert.Same(biomes.GetBiome("snow"), biomes.m_Color2BiomeMap[0xFFFFFF]);

			PoiMapElement city = biomes.m_PoiMap[0x404040];
			Assert.Equal(asphalt.blockID, city.m_BlockValue.type);
			Assert.Equal(0, city.m_iStartTunnel);
			// The car chance 0.03 is multiplied by 2.67 on City Asphalt and by half that, 1.335,
			// on Country Road Asphalt, then by 1.5; the testAsphalt entry keeps its 0.5 and offset
			// 1, and decal face 0 reads as the top face.
			Assert.Equal(0.03f * 2.67f * 1.5f, city.blocksOnTop[0].prob, 5);
			Assert.Equal(0.5f, city.blocksOnTop[1].prob);
			Assert.Equal(1, city.blocksOnTop[1].offset);
			Assert.Equal(BlockFace.Top, city.decals[0].face);
			Assert.Equal(0.03f * 1.335f * 1.5f, biomes.m_PoiMap[0x808080].blocksOnTop[0].prob, 5);

			// A second read with the pois commented out still counts two biomes and empties the
			// poi map, so readXML replaces the earlier contents.
			biomes.readXML(System.Xml.Linq.XDocument.Parse(BiomesXml.Replace("<pois>", "<!--").Replace("</pois>", "-->")), false);
			Assert.Equal(2, biomes.m_Name2BiomeMap.Count);
			Assert.Empty(biomes.m_PoiMap);
			// A biome listed under biomes without a biomemap entry throws.
			Assert.Throws<System.Exception>(() => biomes.readXML(System.Xml.Linq.XDocument.Parse(BiomesXml.Replace("name=\"desert\"/>", "name=\"desert\"/><biome name=\"swamp\" biomemapcolor=\"#00FF00\"/>")), false));
		}
		finally
		{
			RebirthVariables.customVehicleDensityMultiplier = density;
		}
	}

	[Fact]
	public void PrefabDataLoad_IgnoredPrefabsGiveNothing()
	{
		RebirthUtilities.ignoredPrefabs.Add("trader_bob");
		try
		{
			// A name on the ignored list yields null; other paths load, with the file name
			// becoming the prefab name.
			Assert.Null(PrefabData.LoadPrefabData(new PathAbstractions.AbstractedLocation("Data/Prefabs/trader_bob.tts")));
			Assert.Equal("house_01", PrefabData.LoadPrefabData(new PathAbstractions.AbstractedLocation("Data/Prefabs/house_01.tts")).Name);
		}
		finally
		{
			RebirthUtilities.ignoredPrefabs.Remove("trader_bob");
		}
	}

	[Fact]
	public void KillAll_ByRangeKindAndFaction_NeverPlayers()
	{
		World world = TestWorld.Start();
		SdtdConsole.Instance = new SdtdConsole();
		// The player is also given enemy class 9101, so its survival under all below comes from it
		// being a player and not from its class.
		EntityClass.list.Add(9101, new EntityClass { entityClassName = "testZombie", bIsEnemyEntity = true });
		EntityClass Faction(int id, string faction)
		{
			var ec = new EntityClass { entityClassName = "testNpc" + id };
			ec.Properties.Values["Faction"] = faction;
			EntityClass.list.Add(id, ec);
			return ec;
		}
		// Each faction class stores its faction in Properties: one lowercase, one capitalised, one
		// traders.
		Faction(9102, "whiteriver");
		Faction(9103, "Bandits");
		Faction(9104, "traders");
		var player = world.Spawn<EntityPlayerLocal>(1);
		player.entityClass = 9101;
		T Spawn<T>(int id, int entityClass, float x) where T : Entity, new()
		{
			var entity = world.Spawn<T>(id);
			entity.entityClass = entityClass;
			entity.position = new Vector3(x, 0f, 0f);
			return entity;
		}
		var near = Spawn<EntityZombie>(2, 9101, 5f);
		var far = Spawn<EntityZombie>(3, 9101, 50f);
		var whiteRiver = Spawn<EntityNPC>(4, 9102, 1f);
		var bandit = Spawn<EntityNPC>(5, 9103, 1f);
		var trader = Spawn<EntityNPC>(6, 9104, 1f);
		var vehicle = Spawn<EntityVehicle>(7, 0, 1f);
		var turret = Spawn<EntityTurret>(8, 0, 1f);
		var crate = Spawn<EntityLootContainer>(9, 0, 1f);
		void Run(params string[] args) => new ConsoleCmdKillAll().Execute(new System.Collections.Generic.List<string>(args), new CommandSenderInfo());
		try
		{
			// A number is a range: the zombie at x 5 dies and the one at x 50 lives, and the
			// trader, vehicle and turret at x 1 come through it too.
			Run("10");
			Assert.True(near.IsDead());
			Assert.False(far.IsDead());
			Assert.Contains("Gave 99999 damage to entity " + near.GetDebugName(), SdtdConsole.Instance.Lines);

			Run("whiteriver");
			// Faction names match regardless of case: BANDITS reaches the class set to Bandits.
			Run("BANDITS");
			Assert.True(whiteRiver.IsDead() && bandit.IsDead());
			Assert.False(trader.IsDead() || vehicle.IsDead() || turret.IsDead());
			Run("vehicles");
			Run("turrets");
			Assert.True(vehicle.IsDead() && turret.IsDead());
			Assert.NotNull(world.GetEntity(9));
			// loot removes the crate's entity from the world.
			Run("loot");
			Assert.Null(world.GetEntity(9));
			Assert.False(trader.IsDead());
			// all reaches the trader and the far zombie but not the player.
			Run("all");
			Assert.True(trader.IsDead() && far.IsDead());
			Assert.False(player.IsDead());
		}
		finally
		{
			foreach (int id in new[] { 9101, 9102, 9103, 9104 })
			{
				EntityClass.list.Remove(id);
			}
		}
	}

	[Fact]
	public void TraderArea_AllowedBlocksPlaceAndPickUp_ProtectionOffOpensIt()
	{
		World world = TestWorld.Start();
		// inside, at 5,1,5, falls within the area built from 0,0,0 and 20,20,20; x 50 lies outside
		// it.
		world.TraderAreas.Add(new TraderArea(new Vector3i(0, 0, 0), new Vector3i(20, 20, 20)));
		Block bench = TestWorld.Block<Block>("ZalroDexTemporaryDefenseBlock");
		Block wall = TestWorld.Block<Block>("testTraderWall");
		var player = world.Spawn<EntityPlayer>(3);
		var data = new PersistentPlayerData { EntityId = 3 };
		var inside = new Vector3i(5, 1, 5);
		RebirthVariables.customProtectTraderArea = true;
		try
		{
			// Placement is judged by the item in the first inventory slot of the player that
			// data.EntityId 3 points to.
			player.inventory.items[0] = new ItemStack(new ItemValue(TestWorld.Item("ZalroDexTemporaryDefenseBlock").Id), 1);
			Assert.True(world.CanPlaceBlockAt(inside, data));
			player.inventory.items[0] = new ItemStack(new ItemValue(TestWorld.Item("testTraderWall").Id), 1);
			Assert.False(world.CanPlaceBlockAt(inside, data));
			Assert.True(world.CanPlaceBlockAt(new Vector3i(50, 1, 5), data));
			// Without player data, placement is refused.
			Assert.False(world.CanPlaceBlockAt(inside, null));

			world.SetBlockRPC(inside, new BlockValue(bench.blockID));
			Assert.True(world.CanPickupBlockAt(inside, data));
			// IsWithinTraderArea answers per block: false where the allowed bench stands and true
			// once the wall replaces it.
			Assert.False(world.IsWithinTraderArea(inside));
			world.SetBlockRPC(inside, new BlockValue(wall.blockID));
			Assert.False(world.CanPickupBlockAt(inside, data));
			Assert.True(world.IsWithinTraderArea(inside));

			// With protection off, the area check is false and the wall can be picked up.
			RebirthVariables.customProtectTraderArea = false;
			Assert.False(world.IsWithinTraderArea(inside));
			Assert.True(world.CanPickupBlockAt(inside, data));
		}
		finally
		{
			// Restored to true, the value the test starts from.
			RebirthVariables.customProtectTraderArea = true;
		}
	}

	[Fact]
	public void WorldTileEntityByEntity_LiveChickenAnswers_UnloadClearsManager()
	{
		World world = TestWorld.Start();
		var chicken = world.Spawn<EntityAnimalChickenRebirth>(4);
		var backpack = world.Spawn<EntityLootContainer>(5);
		backpack.lootContainer = new TileEntityLootContainer(null);
		// A living chicken answers for its own entity id with its tile entity; an entity with a
		// loot container answers with that container.
		Assert.Same(chicken.tileEntityAnimalChickenRebirth, world.GetTileEntity(4));
		Assert.Same(backpack.lootContainer, world.GetTileEntity(5));
		Assert.Null(world.GetTileEntity(99));
		// Zero health makes the chicken's id answer null.
		chicken.Health = 0;
		Assert.Null(world.GetTileEntity(4));

		// AddHire creates the manager instance; unloading the world drops it along with the
		// entities.
		RebirthManager.AddHire(1, 4, "hen", "npcHen", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, false);
		Assert.True(RebirthManager.HasInstance);
		world.UnloadWorld();
		Assert.False(RebirthManager.HasInstance);
		Assert.Null(world.GetEntity(4));
	}

	[Fact]
	public void EntityGroups_EnemyGroupByFirstEntry_PickSkipsDemosAndKamikazesAsSet()
	{
		World world = TestWorld.Start();
		var ids = new System.Collections.Generic.Dictionary<string, int> { ["zombieDemolition"] = 9301, ["zombieBoe"] = 9302, ["animalStag"] = 9303, ["zalrodexKamikaze1"] = 9304 };
		foreach (var pair in ids)
		{
			// Classes whose names start with animal are not enemies; the rest are.
			EntityClass.list.Add(pair.Value, new EntityClass { entityClassName = pair.Key, bIsEnemyEntity = !pair.Key.StartsWith("animal") });
		}
		SEntityClassAndProb Entry(string name, float prob) => new SEntityClassAndProb { entityClassId = ids[name], prob = prob };
		EntityGroups.list["testZombies"] = new System.Collections.Generic.List<SEntityClassAndProb> { Entry("zombieBoe", 1f), Entry("animalStag", 1f) };
		EntityGroups.list["testAnimals"] = new System.Collections.Generic.List<SEntityClassAndProb> { Entry("animalStag", 1f), Entry("zombieBoe", 1f) };
		EntityGroups.list["testEmpty"] = new System.Collections.Generic.List<SEntityClassAndProb>();
		EntityGroups.list["testBroken"] = new System.Collections.Generic.List<SEntityClassAndProb> { new SEntityClassAndProb { entityClassId = 9399, prob = 1f } };
		string demos = RebirthVariables.customDemos, kamikaze = RebirthVariables.customKamikaze;
		RebirthVariables.customDemos = "always";
		RebirthVariables.DayLightLength = 18;
		// The seeded GameRandom keeps the picks the same from run to run.
		var random = new GameRandom(5);
		int Pick(params SEntityClassAndProb[] entries) => EntityGroups.GetRandomFromGroupList(new System.Collections.Generic.List<SEntityClassAndProb>(entries), random);
		GameStats.Values[EnumGameStats.BloodMoonDay] = 7;
		world.worldTime = 12000UL;
		try
		{
			// Only the first entry decides: testZombies starts with an enemy and testAnimals with
			// an animal, though each holds one of both.
			Assert.True(EntityGroups.IsEnemyGroup("testZombies"));
			Assert.False(EntityGroups.IsEnemyGroup("testAnimals"));
			Assert.False(EntityGroups.IsEnemyGroup("testEmpty"));
			// A class id with no class, or an empty group, counts as not an enemy group; an
			// unknown group name throws.
			Assert.False(EntityGroups.IsEnemyGroup("testBroken"));
			Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => EntityGroups.IsEnemyGroup("testMissing"));

			// With demos set to always the demolition entry is picked; never switches the pick to
			// zombieBoe.
			Assert.Equal(ids["zombieDemolition"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));
			RebirthVariables.customDemos = "never";
			Assert.Equal(ids["zombieBoe"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));
			// nothordenight depends on the time: with 18 daylight hours, dawn is hour 4 and dusk
			// hour 22, as the sun test shows. So 6 * 24000 + 23000 and 7 * 24000 + 3000 around
			// BloodMoonDay 7 refuse the demo, while 7 * 24000 + 5000 and the starting 12000 allow
			// it.
			RebirthVariables.customDemos = "nothordenight";
			Assert.Equal(ids["zombieDemolition"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));
			world.worldTime = 6 * 24000UL + 23000UL;
			Assert.Equal(ids["zombieBoe"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));
			world.worldTime = 7 * 24000UL + 3000UL;
			Assert.Equal(ids["zombieBoe"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));
			world.worldTime = 7 * 24000UL + 5000UL;
			Assert.Equal(ids["zombieDemolition"], Pick(Entry("zombieDemolition", 1f), Entry("zombieBoe", 1f)));

			RebirthVariables.customKamikaze = "nothordenightpoi";
			// A kamikaze-only list under nothordenightpoi, and a list whose only chance is 0, both
			// give -1.
			Assert.Equal(-1, Pick(Entry("zalrodexKamikaze1", 1f)));
			Assert.Equal(-1, Pick(Entry("zombieBoe", 0f)));
		}
		finally
		{
			RebirthVariables.customDemos = demos;
			RebirthVariables.customKamikaze = kamikaze;
			GameStats.Values.Remove(EnumGameStats.BloodMoonDay);
			foreach (string group in new[] { "testZombies", "testAnimals", "testEmpty", "testBroken" })
			{
				EntityGroups.list.Remove(group);
			}
			foreach (int id in ids.Values)
			{
				EntityClass.list.Remove(id);
			}
		}
	}

	[Fact]
	public void TraderSpawner_SpawnsSnapsBackAndUnloadsCopies_ScenarioPicksTraders()
	{
		RebirthVariables.customScenario = "none";
		World world = TestWorld.Start();
		EntityClass.list.Add(9401, new EntityClass { entityClassName = "testTraderJoel", classname = typeof(EntityNPC) });
		EntityClass.list.Add(9402, new EntityClass { entityClassName = "testPoppy_POI_1", classname = typeof(EntityNPC) });
		var spawner = TestWorld.Block<BlockSpawnEntity>("spawnTraderRebirth");
		spawner.spawnClasses = new[] { "testTraderJoel" };
		var custom = TestWorld.Block<BlockSpawnEntity>("spawnCustomTraderRebirth");
		custom.spawnClasses = new[] { "testPoppy_POI_1" };
		// spot is pos shifted by 0.5, 0.25 and 0.5, where the trader is expected to stand;
		// rotation 1 gives a yaw of 90 degrees.
		var pos = new Vector3i(32, 10, 32);
		var spot = new Vector3(32.5f, 10.25f, 32.5f);
		var value = new BlockValue(spawner.blockID) { rotation = 1 };
		string scenario = RebirthVariables.customScenario;
		System.Collections.Generic.List<Entity> Traders(int classId) => world.Entities.list.FindAll(e => e.entityClass == classId);
		bool Tick(BlockSpawnEntity block, BlockValue blockValue) => block.UpdateTick(world, 0, pos, blockValue, false, 0UL, world.GetGameRandom());
		try
		{
			// Before the chunk exists, the tick spawns nothing and schedules nothing.
			Tick(spawner, value);
			Assert.Empty(Traders(9401));
			Assert.Empty(world.GetWBT().Scheduled);

			// After GetChunkFromWorldPos at pos, the next tick spawns one trader and schedules
			// itself 320 ticks ahead.
			world.GetChunkFromWorldPos(pos);
			Tick(spawner, value);
			Entity joel = Assert.Single(Traders(9401));
			Assert.Equal(spot, joel.position);
			Assert.Equal(new Vector3(0f, 90f, 0f), joel.rotation);
			Assert.Equal(EnumSpawnerSource.StaticSpawner, joel.spawnerSource);
			Assert.Equal(world.worldTime + 320UL, world.GetWBT().Scheduled[0].dueTick);

			// A trader moved 5 away is put back at spot; a second copy 4 away is marked for unload
			// while the first stays.
			joel.position = spot + new Vector3(5f, 0f, 0f);
			Tick(spawner, value);
			Assert.Equal(spot, joel.position);
			var copy = EntityFactory.CreateEntity(9401, spot + new Vector3(4f, 0f, 0f));
			world.SpawnEntityInWorld(copy);
			Tick(spawner, value);
			Assert.True(copy.markedForUnload);
			Assert.False(joel.markedForUnload);

			// The custom spawner spawns only under the purge scenario.
			Tick(custom, new BlockValue(custom.blockID));
			Assert.Empty(Traders(9402));
			RebirthVariables.customScenario = "purge";
			Tick(custom, new BlockValue(custom.blockID));
			Assert.Single(Traders(9402));
			// After both traders are removed as killed, a tick spawns no new one.
			world.RemoveEntity(joel.entityId, EnumRemoveEntityReason.Killed);
			world.RemoveEntity(copy.entityId, EnumRemoveEntityReason.Killed);
			Tick(spawner, value);
			Assert.Empty(Traders(9401));

			// With no spawn classes the tick returns false, schedules nothing more and logs the
			// missing SpawnClass property.
			spawner.spawnClasses = new string[0];
			int scheduled = world.GetWBT().Scheduled.Count;
			Assert.False(Tick(spawner, value));
			Assert.Equal(scheduled, world.GetWBT().Scheduled.Count);
			Assert.Contains(Log.Lines, line => line.Contains("'spawnTraderRebirth' missing property SpawnClass"));
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			EntityClass.list.Remove(9401);
			EntityClass.list.Remove(9402);
		}
	}

	[Fact]
	public void SleeperVolumeTouch_CompanionsTouchForTheirOwner()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayer>(1);
		// The player stands at x -50, outside the box from 0,0,0 to 10,4,10, while the companion
		// stands inside it; a plain EntityNPC companion is added too.
		player.position = new Vector3(-50f, 0f, 0f);
		var companion = world.Spawn<EntityNPCRebirth>(2);
		companion.position = new Vector3(5f, 0f, 5f);
		player.Companions.Add(companion);
		player.Companions.Add(world.Spawn<EntityNPC>(3));
		var volume = new SleeperVolume { BoxMin = new Vector3i(0, 0, 0), BoxMax = new Vector3i(10, 4, 10), flags = (int)SleeperVolume.ETriggerType.Attack };

		volume.CheckTouching(world, player);
		// The touch is reported for the owner, not for the companion.
		Assert.Equal(new[] { (player, true) }, volume.Touches);

		companion.position = new Vector3(9.95f, 0f, 5f);
		volume.Touches.Clear();
		volume.CheckTouching(world, player);
		Assert.Empty(volume.Touches);

		volume.triggerBounds.Add(new Bounds(new Vector3(9.95f, 0.8f, 5f), Vector3.one));
		volume.CheckTouching(world, player);
		Assert.Empty(volume.Touches);
		// After the trigger bound is added nothing registers until playerTouchedToUpdate is
		// cleared; then the touch comes through with false as its flag.
		volume.playerTouchedToUpdate = null;
		volume.CheckTouching(world, player);
		Assert.Equal(new[] { (player, false) }, volume.Touches);

		volume.Touches.Clear();
		// After index 0 joins TriggeredByIndices, a touch is reported again once a respawn entry
		// exists and playerTouchedToUpdate is cleared.
		volume.TriggeredByIndices.Add(0);
		volume.CheckTouching(world, player);
		Assert.Empty(volume.Touches);
		volume.respawnMap[4] = new SleeperVolume.RespawnData { className = "zombieBoe", spawnPointIndex = 4 };
		volume.playerTouchedToUpdate = null;
		volume.CheckTouching(world, player);
		Assert.Single(volume.Touches);

		volume.Touches.Clear();
		// A spectator owner gets no touch through companions.
		player.IsSpectator = true;
		volume.CheckTouching(world, player);
		Assert.Empty(volume.Touches);
	}

	static SleeperVolume Volume(int tier, out EntityPlayer player)
	{
		// Level 20 becomes the volume's gamestage. Spawn points 0 and 2 use the plain sleeper and
		// point 1 the infested one, and counts run from -1 to 6 on a prefab of the given tier at
		// 40,60,40.
		World world = TestWorld.Start();
		player = world.Spawn<EntityPlayer>(1);
		player.Progression.Level = 20;
		player.biomeStandingOn = new BiomeDefinition { m_sBiomeName = "desert" };
		var sleeper = TestWorld.Block<BlockSleeper>("testSleeper");
		var infested = TestWorld.Block<BlockSleeper>("testSleeperInfested");
		infested.spawnMode = BlockSleeper.eMode.Infested;
		var volume = new SleeperVolume { groupName = "testSleepers", spawnCountMin = -1, spawnCountMax = 6, minScript = new MinScript() };
		volume.prefabInstance = new PrefabInstance { prefab = new Prefab { PrefabName = "house_01", DifficultyTier = (byte)tier }, boundingBoxPosition = new Vector3i(40, 60, 40) };
		foreach (Block block in new Block[] { sleeper, infested, sleeper })
		{
			volume.spawnPointList.Add(new SleeperVolume.SpawnPoint { blockID = block.blockID });
		}
		return volume;
	}

	[Fact]
	public void SleeperVolumeWakes_CountsScaleByTierAndQuest_GamestageByTierAndBiome()
	{
		RebirthVariables.customScenario = "none";
		SleeperVolume volume = Volume(2, out EntityPlayer player);
		World world = player.world;
		volume.respawnMap[2] = new SleeperVolume.RespawnData { className = "zombieBoe", spawnPointIndex = 2 };
		int gameStage = RebirthVariables.gameStage;
		GameStats.Values[EnumGameStats.GameStageAdd] = 1f;
		try
		{
			// The infested point 1 is left out and respawn entry 2 is queued. Tier 2 scales counts
			// and the script by 1.4: the max of 6 becomes 8.4, and the min comes out at 5 * 1.4.
			volume.UpdatePlayerTouched(world, player);
			Assert.True(volume.isSpawning && volume.isSpawned);
			Assert.Equal(new[] { 0, 2 }, volume.spawnsAvailable);
			Assert.Equal(new[] { 2 }, volume.respawnList);
			Assert.Equal(("testSleepers", 5f * 1.4f, 6f * 1.4f), volume.SpawnCounts[0]);
			Assert.Equal(20, volume.gameStage);
			// The volume keeps 20 as its gamestage, while the global gamestage becomes 20 + 8.
			Assert.Equal(20 + 8, RebirthVariables.gameStage);
			Assert.Equal(1.4f, volume.minScript.Runs[0].countScale, 4);

			// A second touch while spawned adds no further count entry.
			volume.UpdatePlayerTouched(world, player);
			Assert.Single(volume.SpawnCounts);

			volume = Volume(2, out player);
			// An infested refresh opens all three points and cuts the scale to 0.2.
			volume.prefabInstance.LastRefreshType = FastTags<TagGroup.Global>.Parse("infested,bandit");
			volume.UpdatePlayerTouched(player.world, player);
			Assert.Equal(new[] { 0, 1, 2 }, volume.spawnsAvailable);
			Assert.Equal(0.2f, volume.minScript.Runs[0].countScale, 4);

			volume = Volume(0, out player);
			// A cleared volume that has already spawned gives no counts; with respawnTime 0 and no
			// prefab, the next touch resets wasCleared and leaves the global gamestage at 20.
			volume.wasCleared = true;
			volume.numSpawned = 4;
			volume.UpdatePlayerTouched(player.world, player);
			Assert.Empty(volume.SpawnCounts);
			volume.respawnTime = 0UL;
			volume.prefabInstance = null;
			volume.UpdatePlayerTouched(player.world, player);
			Assert.False(volume.wasCleared);
			Assert.Equal(20, RebirthVariables.gameStage);
		}
		finally
		{
			RebirthVariables.gameStage = gameStage;
			GameStats.Values.Remove(EnumGameStats.GameStageAdd);
		}
	}

	[Fact]
	public void PurgeScenario_SleepersDrawFromTheBiomesHive()
	{
		SleeperVolume volume = Volume(1, out EntityPlayer player);
		World world = player.world;
		// The biome at the prefab's x and z is snow, while the player stands on desert.
		world.ChunkCache.ChunkProvider.GetBiomeProvider().biomes[(40, 40)] = new BiomeDefinition { m_sBiomeName = "snow" };
		EntityGroups.list["hive_snow"] = new System.Collections.Generic.List<SEntityClassAndProb> { new SEntityClassAndProb { entityClassId = 11, prob = 1f }, new SEntityClassAndProb { entityClassId = 12, prob = 0f } };
		EntityGroups.list["hive_desert"] = new System.Collections.Generic.List<SEntityClassAndProb> { new SEntityClassAndProb { entityClassId = 13, prob = 1f } };
		string scenario = RebirthVariables.customScenario;
		int difficulty = RebirthVariables.prefabDifficulty;
		RebirthVariables.customScenario = "purge";
		RebirthVariables.activatingSleeperVolumes = false;
		volume.wasCleared = true;
		volume.respawnTime = 0UL;
		try
		{
			// Tier 1 becomes prefabDifficulty 1, and the general pool takes the snow hive without
			// class 12, whose chance is 0.
			volume.UpdateSpawn(world);
			Assert.Equal(1, RebirthVariables.prefabDifficulty);
			Assert.Equal(new[] { 11 }, RebirthUtilities.generalGroups[(1, 1)]);

			// Touching fills the biome pool from the player's desert hive, keeps wasCleared and
			// starts one coroutine.
			volume.UpdatePlayerTouched(world, player);
			Assert.Equal(new[] { 13 }, RebirthUtilities.biomeGroups[(1, 1)]);
			Assert.True(volume.wasCleared);
			Assert.Single(GameManager.Instance.coroutines);

			// With no biome registered at 80,80, the general pool becomes the desert hive's class
			// 13.
			volume.prefabInstance.boundingBoxPosition = new Vector3i(80, 60, 80);
			volume.spawnsAvailable.Clear();
			volume.UpdateSpawn(world);
			Assert.Equal(new[] { 13 }, RebirthUtilities.generalGroups[(1, 1)]);
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			RebirthVariables.prefabDifficulty = difficulty;
			EntityGroups.list.Remove("hive_snow");
			EntityGroups.list.Remove("hive_desert");
			RebirthUtilities.generalGroups.Remove((1, 1));
			RebirthUtilities.biomeGroups.Remove((1, 1));
		}
	}

	[Fact]
	public void SkySpectrums_DarkerNightsDarkenByTheHour_FogBySettingBiomeAndWater()
	{
		RebirthVariables.customScenario = "none";
		World world = TestWorld.Start();
		WeatherManager.Instance = new WeatherManager();
		var player = world.Spawn<EntityPlayerLocal>(1);
		var environment = new GameObject("environment").AddComponent<WorldEnvironment>();
		environment.localPlayer = player;
		string biome = RebirthVariables.currentBiome, fog = RebirthVariables.customWeatherFog, scenario = RebirthVariables.customScenario;
		// Sets the world time to the given hour one day in, sets the day-time scalar and runs one
		// sky update.
		void Frame(int hour, float dayTimeScalar)
		{
			world.worldTime = 24000UL + (ulong)hour * 1000UL;
			environment.dayTimeScalar = dayTimeScalar;
			environment.SpectrumsFrameUpdate();
		}
		try
		{
			// With no world assigned, the update leaves the sky colour's red at 0.
			environment.SpectrumsFrameUpdate();
			Assert.Equal(0f, SkyManager.skyColor.r);
			environment.world = world;

			Frame(12, 1f);
			Assert.Equal(Color.white, SkyManager.skyColor);
			Assert.Equal(2f, SkyManager.sunIntensity);

			RebirthVariables.customDarkerNights = true;
			RebirthVariables.currentBiome = "burnt_forest";
			// At 20:00 with scalar 0.5, darker nights in burnt_forest blend the half-grey day
			// colour halfway toward the fixed colour below, and the sun intensity falls from 2 to
			// 1.
			Frame(20, 0.5f);
			Assert.Equal(Color.Lerp(Color.Lerp(Color.black, Color.white, 0.5f), new Color(0.5882353f, 0f, 1f), 0.5f), SkyManager.skyColor);
			Assert.Equal(Mathf.Lerp(2f, 0f, 0.5f), SkyManager.sunIntensity, 4);
			// At 23:00 with scalar 0.2 the sky takes that colour outright, the sun is 0 and the
			// moonlight is grey at 0.125.
			Frame(23, 0.2f);
			Assert.Equal(new Color(0.5882353f, 0f, 1f), SkyManager.skyColor);
			Assert.Equal(0f, SkyManager.sunIntensity);
			Assert.Equal(new Color(0.125f, 0.125f, 0.125f, 1f), SkyManager.moonLightColor);

			// Under purge, noon gives no sun with BloodMoonDay 2 and full sun with 7.
			RebirthVariables.customScenario = "purge";
			GameStats.Values[EnumGameStats.BloodMoonDay] = 2;
			Frame(12, 1f);
			Assert.Equal(0f, SkyManager.sunIntensity);
			GameStats.Values[EnumGameStats.BloodMoonDay] = 7;
			Frame(12, 1f);
			Assert.Equal(2f, SkyManager.sunIntensity);

			RebirthVariables.customDarkerNights = false;
			RebirthVariables.currentBiome = "wasteland";
			RebirthVariables.customWeatherFog = "higher";
			// higher fog in wasteland moves the density 1% of the way from 0.1 to 0.35, about
			// 0.1025; fly mode sets it to 0.
			SkyManager.SetFogDensity(0.1f);
			Frame(12, 1f);
			Assert.Equal(Mathf.Lerp(0.1f, 0.35f, 0.01f), SkyManager.fogDensity, 5);
			player.IsFlyMode.Value = true;
			Frame(12, 1f);
			Assert.Equal(0f, SkyManager.fogDensity);
			player.IsFlyMode.Value = false;

			RebirthVariables.currentBiome = "pine_forest";
			RebirthVariables.customWeatherFog = "normal";
			// An underwater camera sets isUnderWater and a fog of 0.5; leaving the water clears
			// the flag.
			player.IsUnderwaterCamera = true;
			Frame(12, 1f);
			Assert.True(environment.isUnderWater);
			Assert.Equal(0.5f, SkyManager.fogDensity, 5);
			player.IsUnderwaterCamera = false;
			Frame(12, 1f);
			Assert.False(environment.isUnderWater);
		}
		finally
		{
			RebirthVariables.customDarkerNights = false;
			RebirthVariables.currentBiome = biome;
			RebirthVariables.customWeatherFog = fog;
			RebirthVariables.customScenario = scenario;
			GameStats.Values.Remove(EnumGameStats.BloodMoonDay);
			SkyManager.SetSkyColor(default);
			SkyManager.SetFogDensity(0f);
		}
	}

	[Fact]
	public void SunAndMoon_TurnWithTheDay_HiveDayHeldAtMidnight_BloodMoonShowsInStorms()
	{
		World world = TestWorld.Start();
		var sky = new GameObject("sky").AddComponent<SkyManager>();
		string scenario = RebirthVariables.customScenario;
		Time.time = 0f;
		SkyManager.worldRotation = 0f;
		SkyManager.worldRotationTime = -1f;
		try
		{
			// Before the lights and camera exist, the update leaves worldRotation at 0.
			world.worldTime = 13000UL;
			sky.UpdateSunMoonAngles();
			Assert.Equal(0f, SkyManager.worldRotation);

			SkyManager.sunLight = new GameObject("sun").AddComponent<Light>();
			SkyManager.sunLightT = SkyManager.sunLight.transform;
			SkyManager.moonLight = new GameObject("moon").AddComponent<Light>();
			SkyManager.moonLightT = SkyManager.moonLight.transform;
			SkyManager.mainCamera = new GameObject("camera").AddComponent<Camera>();
			SkyManager.moonSpriteT = new GameObject("moonSprite").transform;
			SkyManager.atmosphereSphere = new GameObject("atmosphere").transform;
			SkyManager.cloudsSphereMtrl = new Material();
			GameStats.Values[EnumGameStats.DayLightLength] = 18;
			SkyManager.SetSunIntensity(1f);
			sky.UpdateSunMoonAngles();
			// With 18 daylight hours dawn is 4 and dusk 22. At 13000 ticks the target is 0.25, and
			// one step covers 5% of it, 0.0125.
			Assert.Equal((4f, 22f), (SkyManager.dawnTime, SkyManager.duskTime));
			Assert.Equal(0.25f, SkyManager.worldRotationTarget, 4);
			Assert.Equal(0.0125f, SkyManager.worldRotation, 4);
			// The sun sits 14 degrees along its axis and casts soft shadows, and the moon light is
			// off by day.
			Assert.Equal(Quaternion.LookRotation(Quaternion.AngleAxis(14f, sky.sunAxis) * sky.sunStartV).eulerAngles, SkyManager.sunLightT.localEulerAngles);
			Assert.Equal(LightShadows.Soft, SkyManager.sunLight.shadows);
			Assert.False(SkyManager.moonLight.enabled);
			Assert.Equal(6857.143f, SkyManager.moonSpriteT.localScale.x, 2);
			Assert.Equal(SkyManager.sunDirV, SkyManager.cloudsSphereMtrl.vectors["_SunDir"]);
			Assert.Equal(1, sky.sunShaftUpdates);

			// At 23000 the target stays 0.25 until bUpdateSunMoonNow is set. Then it becomes (1/6
			// + 1) * 0.5, about 0.583, the moon turns on at 0.6 and its sprite grows 1.3 times.
			world.worldTime = 23000UL;
			sky.UpdateSunMoonAngles();
			Assert.Equal(0.25f, SkyManager.worldRotationTarget, 4);
			SkyManager.bUpdateSunMoonNow = true;
			SkyManager.SetSunIntensity(0f);
			SkyManager.moonLightColor = Color.grey;
			GamePrefs.Values[EnumGamePrefs.OptionsGfxBrightness] = 0.25f;
			WeatherManager.forceRain = 0.6f;
			WeatherManager.forceClouds = 0.7f;
			sky.UpdateSunMoonAngles();
			Assert.Equal((1f / 6f + 1f) * 0.5f, SkyManager.worldRotationTarget, 4);
			Assert.True(SkyManager.moonLight.enabled);
			Assert.Equal(0.6f, SkyManager.moonLight.intensity, 4);
			Assert.Equal(6857.143f * 1.3f, SkyManager.moonSpriteT.localScale.x, 1);

			// Under purge with BloodMoonDay 1, noon gives a target of (2/6 + 1) * 0.5, about
			// 0.667, and worldRotationTime is reset to 0.
			RebirthVariables.customScenario = "purge";
			GameStats.Values[EnumGameStats.BloodMoonDay] = 1;
			world.worldTime = 12000UL;
			Time.time = 5f;
			sky.UpdateSunMoonAngles();
			Assert.Equal((2f / 6f + 1f) * 0.5f, SkyManager.worldRotationTarget, 4);
			Assert.Equal(0f, SkyManager.worldRotationTime);

			// The blood moon shows with forced clouds at 0.7 but not at 0.6.
			Assert.True(SkyManager.IsBloodMoonVisible());
			WeatherManager.forceClouds = 0.6f;
			Assert.False(SkyManager.IsBloodMoonVisible());
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			Time.time = 0f;
			SkyManager.sunLight = SkyManager.moonLight = null;
			SkyManager.SetSunIntensity(0f);
			SkyManager.moonLightColor = default;
			WeatherManager.forceRain = WeatherManager.forceClouds = -1f;
			GameStats.Values.Remove(EnumGameStats.DayLightLength);
			GameStats.Values.Remove(EnumGameStats.BloodMoonDay);
			GamePrefs.Values.Remove(EnumGamePrefs.OptionsGfxBrightness);
		}
	}

	[Fact]
	public void GroupPicks_SleepersBiomesAndBloodMoonsDrawFromTheModsPools_OthersFromTheGroup()
	{
		RebirthVariables.customScenario = "none";
		RebirthVariables.customDemos = "always";
		EntityPlayerLocal player = PlayerPatchTests.StartLive("snow");
		World world = player.world;
		RebirthVariables.customEventsFrequency = "0";
		var ids = new System.Collections.Generic.Dictionary<string, int> { ["zombieBoe"] = 9701, ["zombieDemolition"] = 9702, ["zalrodexWindTornado"] = 9703, ["animalWolf"] = 9704, ["zombieJoe"] = 9706 };
		foreach (var pair in ids)
		{
			EntityClass.list.Add(pair.Value, new EntityClass { entityClassName = pair.Key, classname = typeof(EntityZombie) });
		}
		System.Collections.Generic.List<int> Group(string name) => new System.Collections.Generic.List<int> { ids[name] };
		int gameStage = RebirthVariables.gameStage, biomeGameStage = RebirthVariables.biomeGameStage, difficulty = RebirthVariables.prefabDifficulty;
		string tornados = RebirthVariables.customTornados, scenario = RebirthVariables.customScenario;
		RebirthVariables.customGamestageMultiplier = "100";
		// The pools of stage 20 hold the low sleepers; those past 590 the tornados and the very high blood moon waves.
		System.Action restore = TestGame.Start(world, ("testSleepers", Group("zombieJoe")), ("animalWolfPack", Group("animalWolf")), ("bloodMoonOther", Group("zombieJoe")), ("hive_snow", Group("zombieDemolition")),
			("sleepersLow", Group("zombieBoe")), ("tornadosLow", Group("zalrodexWindTornado")), ("hordeNightVeryHighHigh", Group("zombieDemolition")));
		world.ChunkCache.ChunkProvider.GetBiomeProvider().biomes[(40, 40)] = new BiomeDefinition { m_sBiomeName = "snow" };
		RebirthVariables.gameStage = 20;
		// The player's live update gives the biome spawns its gamestage.
		player.Progression.Level = 600;
		player.OnUpdateLive();
		// Lists non-player entity classes in world order, so each index below is one more spawn.
		System.Collections.Generic.List<int> Spawned() => world.Entities.list.FindAll(e => e != player).ConvertAll(e => e.entityClass);
		try
		{
			// Spawn points 0 and 1 are both open, so one update spawns two sleepers.
			var volume = new SleeperVolume { groupName = "testSleepers", isSpawning = true, spawnsAvailable = { 0, 1 } };
			volume.spawnPointList.Add(new SleeperVolume.SpawnPoint());
			volume.spawnPointList.Add(new SleeperVolume.SpawnPoint());
			volume.UpdateSpawn(world);
			// The pool holds only the last pick, so the second sleeper comes from the volume's own group.
			Assert.Equal(new[] { ids["zombieBoe"], ids["zombieJoe"] }, Spawned());

			RebirthVariables.customScenario = "purge";
			// Under purge the prefab at 40,40 lies in snow, so the sleeper comes from hive_snow.
			volume = new SleeperVolume { groupName = "testSleepers", isSpawning = true, spawnsAvailable = { 0 }, prefabInstance = new PrefabInstance { prefab = new Prefab(), boundingBoxPosition = new Vector3i(40, 60, 40) } };
			volume.spawnPointList.Add(new SleeperVolume.SpawnPoint());
			volume.UpdateSpawn(world);
			Assert.Equal(ids["zombieDemolition"], Spawned()[2]);
			RebirthVariables.customScenario = scenario;

			// The wolf pack volume spawns from its own group.
			volume = new SleeperVolume { groupName = "animalWolfPack", isSpawning = true, spawnsAvailable = { 0 } };
			volume.spawnPointList.Add(new SleeperVolume.SpawnPoint());
			volume.UpdateSpawn(world);
			Assert.Equal(ids["animalWolf"], Spawned()[3]);

			var biomeSpawns = new SpawnManagerBiomes(world);
			// biomesonly draws the biome spawn from tornadosLow; hordenightonly, with lastClassId
			// cleared, leaves it to the testSleepers group.
			RebirthVariables.customTornados = "biomesonly";
			biomeSpawns.Update("testSleepers", Vector3.zero);
			Assert.Equal(ids["zalrodexWindTornado"], Spawned()[4]);
			RebirthVariables.customTornados = "hordenightonly";
			biomeSpawns.lastClassId = -1;
			biomeSpawns.Update("testSleepers", Vector3.zero);
			Assert.Equal(ids["zombieJoe"], Spawned()[5]);

			var bloodMoonParty = new AIDirectorBloodMoonParty(world);
			// feralHordeStageGS600 was never registered, yet it draws zombieDemolition;
			// bloodMoonOther draws from its own group.
			bloodMoonParty.Update("feralHordeStageGS600", Vector3.zero);
			Assert.Equal(ids["zombieDemolition"], Spawned()[6]);
			bloodMoonParty.Update("bloodMoonOther", Vector3.zero);
			Assert.Equal(ids["zombieJoe"], Spawned()[7]);

			int last = -1;
			// Called directly, GetRandomFromGroup draws from the group itself and not from the
			// pools.
			Assert.Equal(ids["zombieJoe"], EntityGroups.GetRandomFromGroup("testSleepers", ref last));
		}
		finally
		{
			restore();
			RebirthVariables.gameStage = gameStage;
			RebirthVariables.biomeGameStage = biomeGameStage;
			RebirthVariables.prefabDifficulty = difficulty;
			RebirthVariables.customTornados = tornados;
			RebirthVariables.customScenario = scenario;
			RebirthVariables.customEventsFrequency = "normal";
			foreach (int id in ids.Values)
			{
				EntityClass.list.Remove(id);
			}
		}
	}
}

public class WanderingHordeTests
{
	/// <summary>
	/// Uses a fresh GameManager world whose time starts at 1000 ticks, and adds the
	/// player-management component to the same director that the horde component is built on.
	/// </summary>
	static (AIDirectorWanderingHordeComponent hordes, AIDirectorPlayerManagementComponent players, World world) Director()
	{
		GameManager.Instance = new GameManager();
		World world = GameManager.Instance.World;
		world.worldTime = 1000UL;
		var director = new AIDirector { World = world };
		var players = new AIDirectorPlayerManagementComponent();
		director.components.Add(players);
		return (new AIDirectorWanderingHordeComponent(director), players, world);
	}

	[Fact]
	public void StartSpawning_WaitsWithoutLivingPlayers_NoHerdWhileScreamersLive()
	{
		string herdProb = RebirthVariables.customWanderingHordeHerdProb;
		RebirthVariables.customWanderingHordeHerdDur = 5;
		RebirthVariables.customWanderingHordeHerdProb = "0";
		var (hordes, players, world) = Director();
		var type = AIWanderingHordeSpawner.SpawnType.Horde;
		try
		{
			// With only a dead player nothing spawns, and the next horde time moves to 5000.
			players.AddPlayer(new EntityPlayer { entityId = 1, Health = 0 });
			hordes.StartSpawning(type);
			Assert.Empty(hordes.spawners);
			Assert.Equal(5000UL, hordes.nextTimes[type]);

			players.AddPlayer(new EntityPlayer { entityId = 2 });
			// A living player gets one spawner. A herd chance of "0" gives no herd, the herd
			// duration falls between 270 and 329, and the next time is 25000.
			hordes.StartSpawning(type);
			Assert.Single(hordes.spawners);
			Assert.False(RebirthVariables.isHerd);
			Assert.InRange(RebirthVariables.herdDuration, 270, 329);
			Assert.Equal(25000UL, hordes.nextTimes[type]);

			// A living screamer at x -60 blocks the forced herd: no spawner, spawns stopped and a
			// duration of 0, with forceHerd cleared anyway.
			var screamer = world.Spawn<EntityZombieScreamerRebirth>(10, new UnityEngine.Vector3(-60f, 0f, 0f));
			RebirthVariables.forceHerd = true;
			hordes.StartSpawning(type);
			Assert.Empty(hordes.spawners);
			Assert.False(RebirthVariables.isHerd);
			Assert.True(RebirthVariables.stopWHSpawns);
			Assert.Equal(0, RebirthVariables.herdDuration);
			Assert.False(RebirthVariables.forceHerd);

			// Once the screamer is dead, forcing again makes a herd.
			screamer.Health = 0;
			RebirthVariables.forceHerd = true;
			hordes.StartSpawning(type);
			Assert.Single(hordes.spawners);
			Assert.True(RebirthVariables.isHerd);
		}
		finally
		{
			RebirthVariables.customWanderingHordeHerdProb = herdProb;
			RebirthVariables.isHerd = false;
			RebirthVariables.stopWHSpawns = false;
		}
	}

	static GameStageDefinition Definition(string name, params int[] stageNums)
	{
		var def = new GameStageDefinition(name);
		foreach (int stageNum in stageNums)
		{
			def.stages.Add(new GameStageDefinition.Stage { stageNum = stageNum });
		}
		GameStageDefinition.List[name] = def;
		return def;
	}

	[Fact]
	public void GetStage_WanderingHordeGetsLowestStage_OthersTheirOwn()
	{
		TestWorld.Start();
		var def = Definition("WanderingHorde", 0, 10);
		var targets = new System.Collections.Generic.List<AIDirectorPlayerState> { new AIDirectorPlayerState(new EntityPlayer { Progression = { Level = 20 } }) };
		AIWanderingHordeSpawner Horde() => new AIWanderingHordeSpawner(new AIDirector(), AIWanderingHordeSpawner.SpawnType.Horde, null, targets, 0UL, default, default, default);
		try
		{
			// The definition alone maps stage 20 to 10, but the horde spawner takes the lowest
			// stage, 0, and gets null when there are no stages.
			Assert.Equal(10, def.GetStage(20).stageNum);
			Assert.Equal(0, Horde().spawner.stage.stageNum);
			Definition("WanderingHorde");
			Assert.Null(Horde().spawner.stage);
		}
		finally
		{
			GameStageDefinition.List.Remove("WanderingHorde");
		}
	}

	[Fact]
	public void PartySpawnerTick_NextGroupOnlyAfterFullCountAndInterval()
	{
		var def = new GameStageDefinition("testParty");
		var first = new GameStageDefinition.SpawnGroup { groupName = "first", spawnCount = 2, interval = 5.0 };
		var second = new GameStageDefinition.SpawnGroup { groupName = "second", spawnCount = 1, interval = 1.0 };
		def.stages.Add(new GameStageDefinition.Stage { stageNum = 0, spawnGroups = { first, second } });
		var party = new AIDirectorGameStagePartySpawner(def, 0);

		// The first tick opens the first group. Once its count is full at 2, the first 3-second
		// tick is still inside the 5-second interval, and the second moves on to the next group.
		Assert.True(party.Tick(1.0));
		Assert.Same(first, party.spawnGroup);
		party.spawnCount = 2;
		Assert.True(party.Tick(3.0));
		Assert.Same(first, party.spawnGroup);
		Assert.True(party.Tick(3.0));
		Assert.Same(second, party.spawnGroup);
		// With the last group full and its 1-second interval passed, Tick returns false and the
		// group is null; later ticks stay false.
		party.spawnCount = 1;
		Assert.False(party.Tick(2.0));
		Assert.Null(party.spawnGroup);
		Assert.False(party.Tick(2.0));
	}

	[Fact]
	public void UpdateHorde_PitStopToWanderToEndStop_DeadLeaveControl()
	{
		var director = new AIDirector();
		var horde = new AIWanderingHordeSpawner(director, AIWanderingHordeSpawner.SpawnType.Horde, null, new System.Collections.Generic.List<AIDirectorPlayerState>(), 0UL, default, new UnityEngine.Vector3(100f, 0f, 0f), UnityEngine.Vector3.right);
		AIWanderingHordeSpawner.ZombieCommand Command(AIWanderingHordeSpawner.ECommand command, EntityEnemy enemy = null, float wanderTime = 0f)
		{
			var zombieCommand = new AIWanderingHordeSpawner.ZombieCommand { Enemy = enemy ?? new EntityZombie { IsHordeZombie = true }, Command = command, TargetPos = new UnityEngine.Vector3(5f, 0f, 5f), WanderTime = wanderTime };
			horde.commandList.Add(zombieCommand);
			return zombieCommand;
		}
		// dead has zero health, heading gets an investigate position, arrived has none, wandered
		// has WanderTime 1 and despawnTicks 50, and fighting has an attack target.
		var dead = Command(AIWanderingHordeSpawner.ECommand.Wander, new EntityZombie { Health = 0, IsHordeZombie = true, bIsChunkObserver = true });
		var heading = Command(AIWanderingHordeSpawner.ECommand.ToPitStop);
		heading.Enemy.SetInvestigatePosition(UnityEngine.Vector3.zero, 10);
		var arrived = Command(AIWanderingHordeSpawner.ECommand.ToPitStop);
		var wandered = Command(AIWanderingHordeSpawner.ECommand.Wander, null, 1f);
		wandered.Enemy.despawnTicks = 50;
		var fighting = Command(AIWanderingHordeSpawner.ECommand.Wander, new EntityZombie { attackTarget = new EntityPlayer() }, 1f);

		// One 2-second update drives every result below.
		horde.UpdateHorde(2f);

		Assert.Equal(new[] { heading, arrived, wandered, fighting }, horde.commandList);
		// The dead zombie leaves the list and loses its horde and chunk-observer flags.
		Assert.False(dead.Enemy.IsHordeZombie);
		Assert.False(dead.Enemy.bIsChunkObserver);
		Assert.Equal(heading.TargetPos, heading.Enemy.investigatePos);
		// heading is sent to its target for 6000 ticks.
		Assert.Equal(6000, heading.Enemy.investigateTicks);
		Assert.Equal(AIWanderingHordeSpawner.ECommand.Wander, arrived.Command);
		// arrived switches to Wander with a wander time of 90 to 94.
		Assert.InRange(arrived.WanderTime, 90f, 94f);
		// wandered, whose WanderTime of 1 is below the 2-second step, heads to an end stop within
		// 6 of x 100, leaves the horde and has despawnTicks reset to 0.
		Assert.Equal(AIWanderingHordeSpawner.ECommand.ToEndStop, wandered.Command);
		Assert.InRange(wandered.TargetPos.x, 94f, 106f);
		Assert.Equal(wandered.TargetPos, wandered.Enemy.investigatePos);
		Assert.False(wandered.Enemy.IsHordeZombie);
		Assert.Equal(0, wandered.Enemy.despawnTicks);
		// An attack target keeps the command at Wander.
		Assert.Equal(AIWanderingHordeSpawner.ECommand.Wander, fighting.Command);
	}
}
