/*
 * Exercises the RebirthUtilities helpers against an in-memory world and game built by TestWorld
 * and TestGame. It covers door light opacity, gamestage spawn pools, horde night class selection,
 * option changes, POI lookup and sleeper volume purge tracking, class, genetics and achievement
 * progression, items, particles, waypoints and loot rules. Most tests change static
 * RebirthVariables, RebirthManager or GameManager state and put it back in a finally block,
 * through a restore delegate or ResetPurge. Values set outside such a block, like customScenario,
 * stay set for later tests. Coroutines are started and then run to completion with RunCoroutines
 * before anything is asserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A zombie class for the horde night pools; BuildHNPGroups goes by the class name.</summary>
public class EntityZombieHNPTest : EntityAlive
{
}

public class RebirthUtilitiesTests
{
	/// <summary>
	/// Registers a named test block and sets its lightOpacity, so that a neighbour can be solid
	/// (255), partly transparent (100) or clear (0). Callers wrap the returned blockID in a
	/// BlockValue.
	/// </summary>
	static Block TestBlock(string name, int opacity)
	{
		Block block = TestWorld.Block<Block>(name);
		block.lightOpacity = opacity;
		return block;
	}

	[Fact]
	public void CheckBlockPosition_DoorOpacityFollowsSolidNeighbours()
	{
		var world = TestWorld.Start();
		var stone = new BlockValue(TestBlock("testStone", 255).blockID);
		var glass = new BlockValue(TestBlock("testGlass", 100).blockID);
		var door = new BlockValue(TestBlock("testDoor", 0).blockID);
		var pos = new Vector3i(10, 64, 20);
		// At first only the block under the door is set, so both horizontal neighbour pairs are
		// empty.
		world.SetBlockRPC(new Vector3i(10, 63, 20), stone);

		// Door rotation 0, nothing around: open lets no light through, closed does.
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", true));
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", false));
		// The result is also written to the door's block type, so door.Block.lightOpacity holds
		// the value of the last call: 0 here and 255 after the stone pair below.
		Assert.Equal(0, door.Block.lightOpacity);

		// A partly transparent x pair is not solid; a solid one gives 255 even for a closed door.
		world.SetBlockRPC(new Vector3i(11, 64, 20), glass);
		world.SetBlockRPC(new Vector3i(9, 64, 20), glass);
		// This uses the default name and open arguments; glass at opacity 100 does not count as
		// solid, so the result is 0.
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door));
		world.SetBlockRPC(new Vector3i(11, 64, 20), stone);
		world.SetBlockRPC(new Vector3i(9, 64, 20), stone);
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door));
		Assert.Equal(255, door.Block.lightOpacity);

		// The z pair is tried first and wins: 0.
		world.SetBlockRPC(new Vector3i(10, 64, 21), stone);
		world.SetBlockRPC(new Vector3i(10, 64, 19), stone);
		// The stone x pair from above is still in place, so only the order in which the pairs are
		// tried decides this result.
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "door", true));

		// A hatch turned 24..27 skips the neighbours.
		door.rotation = 25;
		// With the hatch name only the open flag matters: 255 open and 0 closed, although both
		// neighbour pairs are stone.
		Assert.Equal(255, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "hatch", true));
		Assert.Equal(0, RebirthUtilities.CheckBlockPosition(world, null, pos, door, "hatch", false));
	}

	[Fact]
	public void SpawnPools_ByGamestageBand()
	{
		World world = TestWorld.Start();
		// The options are strings and are set before TestGame.Start, so the pools read below are
		// built with these values.
		RebirthVariables.customBanditSpawnMultiplier = RebirthVariables.customSurvivorSpawnMultiplier = RebirthVariables.customTornadosMultiplier = "100";
		RebirthVariables.customDelayNPCSpawns = "gs10";
		RebirthVariables.customHordeNight = true;
		RebirthVariables.customHordeNightTurbo = false;
		// TestGame.Start takes named entity groups with their ids and returns a delegate that
		// undoes the setup; the finally block calls it.
		Action restore = TestGame.Start(world, ("sleepersLow", new List<int> { 101 }), ("banditsLow", new List<int> { 301 }), ("hordeNightLowLow", new List<int> { 201 }));
		try
		{
			var groups = RebirthUtilities.generalGroups;
			// Bands are 10 gamestages wide from 0 up to 590, which gives 59 bands, plus the open
			// (590, 9999) band, for 60 in all.
			Assert.Equal(60, groups.Count);
			// The lowest band holds 240 entries, and every one is the single sleeper id 101.
			Assert.Equal(240, groups[(0, 10)].Count);
			Assert.All(groups[(0, 10)], id => Assert.Equal(101, id));

			// Biome pools add bandits from gamestage 10 ("gs10"); blood moon pools add the waves,
			// doubled by the horde night option.
			Assert.DoesNotContain(301, RebirthUtilities.biomeGroups[(0, 10)]);
			Assert.Equal(8, RebirthUtilities.biomeGroups[(10, 20)].Count(id => id == 301));
			// With horde night on and turbo off the wave id appears 8 times; the ChangeOption test
			// gets 4 with the option off and 12 with turbo.
			Assert.Equal(8, RebirthUtilities.bloodMoonGroups[(0, 10)].Count(id => id == 201));

			// A gamestage equal to a band's ceiling belongs to that band (10 goes to (0, 10), 11
			// to (10, 20)); anything above 590 lands in the last band, and a negative value
			// throws.
			Assert.Equal((0, 10), RebirthUtilities.GetGamestageFloorAndCeiling(10, groups));
			Assert.Equal((10, 20), RebirthUtilities.GetGamestageFloorAndCeiling(11, groups));
			Assert.Equal((590, 9999), RebirthUtilities.GetGamestageFloorAndCeiling(5000, groups));
			Assert.Throws<ArgumentException>(() => RebirthUtilities.GetGamestageFloorAndCeiling(-1, groups));

			var entities = new List<int>();
			// Five picks are drawn from {1, 2}; the empty source list adds nothing and does not
			// fail, so the total stays at 5.
			RebirthUtilities.AddEntityToGroupFromCount2(new List<int> { 1, 2 }, ref entities, 5);
			RebirthUtilities.AddEntityToGroupFromCount2(new List<int>(), ref entities, 5);
			Assert.Equal(5, entities.Count);
			Assert.All(entities, id => Assert.Contains(id, new[] { 1, 2 }));

			entities.Clear();
			// With a count of 3 and a chance of 100, the whole list is appended three times in
			// order, which gives six entries.
			RebirthUtilities.AddEntityToGroup2(new List<int> { 1, 2 }, ref entities, 3, 100f, true, true);
			Assert.Equal(new[] { 1, 2, 1, 2, 1, 2 }, entities);
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void BuildHNPGroups_TakesEligibleZombieClasses()
	{
		// Builds an EntityClass with the given name, type and optional Tags, adds GamestageStart
		// 20 whenever a chance is given, and stores it in the shared EntityClass.list under the
		// id.
		static void AddClass(int id, string name, Type type, string tags, string chance = null)
		{
			var ec = new EntityClass { entityClassName = name, classname = type };
			if (tags != null)
			{
				ec.Properties.SetValue("Tags", tags);
			}
			if (chance != null)
			{
				ec.Properties.SetValue("HordeNightChance", chance);
				ec.Properties.SetValue("GamestageStart", "20");
			}
			EntityClass.list.Add(id, ec);
		}
		// Only 9401 has the zombie type, a zombie tag and a HordeNightChance. The others lack a
		// chance, carry the template tag, have no tags, or use a plain EntityAlive type.
		AddClass(9401, "zombieHNPWalker", typeof(EntityZombieHNPTest), "zombie,walker", "50");
		AddClass(9402, "zombieHNPBoss", typeof(EntityZombieHNPTest), "zombie");
		AddClass(9403, "zombieHNPTemplate", typeof(EntityZombieHNPTest), "template");
		AddClass(9404, "zombieHNPUntagged", typeof(EntityZombieHNPTest), null);
		AddClass(9405, "animalHNPWolf", typeof(EntityAlive), "animal");
		// HNPGroups is static and is emptied first, so Assert.Single sees only this build.
		RebirthUtilities.HNPGroups.Clear();
		RebirthVariables.customTornadosMultiplier = "100";
		try
		{
			RebirthUtilities.BuildHNPGroups();
			HNPGroupRebirth group = Assert.Single(RebirthUtilities.HNPGroups);
			Assert.Equal(9401, group.entityId);
			Assert.Equal(50, group.hordeNightChance);
			Assert.Equal(20, group.gamestageStart);
		}
		finally
		{
			RebirthUtilities.HNPGroups.Clear();
			// The five test ids are removed so that the shared class list is back as it was.
			for (int id = 9401; id <= 9405; id++)
			{
				EntityClass.list.Remove(id);
			}
		}
	}

	[Fact]
	public void ChangeOption_HordeNightOptionsRebuildBloodMoonPools()
	{
		Action restore = TestGame.Start(TestWorld.Start(), ("hordeNightLowLow", new List<int> { 201 }));
		try
		{
			// Keys are matched ignoring case and surrounding spaces (" HNP" and "hnp" both work),
			// and "FALSE" and "true" both parse.
			RebirthUtilities.ChangeOption(" HNP", "FALSE");
			Assert.False(RebirthVariables.customHordeNight);
			Assert.Equal(4, RebirthUtilities.bloodMoonGroups[(0, 10)].Count(id => id == 201));

			RebirthUtilities.ChangeOption("hnp", "true");
			RebirthUtilities.ChangeOption("turbo", "true");
			Assert.True(RebirthVariables.customHordeNightTurbo);
			// Turning turbo on also turns customXRayDetection on, which is why the finally block
			// resets it.
			Assert.True(RebirthVariables.customXRayDetection);
			// With horde night and turbo both on, the wave id appears 12 times, against 4 with
			// horde night off.
			Assert.Equal(12, RebirthUtilities.bloodMoonGroups[(0, 10)].Count(id => id == 201));

			// A value that is not a number gives a multiplier of 1.
			RebirthUtilities.ChangeOption("hnpmultiplier", "lots");
			Assert.Equal(1, RebirthVariables.HNPMultiplier);
			RebirthUtilities.ChangeOption("hnpmultiplier", "3");
			Assert.Equal(3, RebirthVariables.HNPMultiplier);
		}
		finally
		{
			// Resets every option the ChangeOption calls changed before the game setup is undone.
			RebirthVariables.customHordeNight = true;
			RebirthVariables.customHordeNightTurbo = false;
			RebirthVariables.customXRayDetection = false;
			RebirthVariables.HNPMultiplier = 1;
			restore();
		}
	}

	/// <summary>
	/// Builds a tier 1 POI with a 20x10x20 bounding box at the given corner and the parsed tags.
	/// For each sleeper volume it adds one blank prefab entry and one instance volume, so both
	/// lists keep equal counts. The POI is added to the world's prefab instances.
	/// </summary>
	static PrefabInstance Poi(World world, string name, string tags, Vector3i position, params SleeperVolume[] volumes)
	{
		var prefab = new Prefab { PrefabName = name, Tags = FastTags<TagGroup.Poi>.Parse(tags), DifficultyTier = 1 };
		var poi = new PrefabInstance { name = name, prefab = prefab, boundingBoxPosition = position, boundingBoxSize = new Vector3i(20, 10, 20) };
		foreach (SleeperVolume volume in volumes)
		{
			prefab.SleeperVolumes.Add(new Prefab.PrefabSleeperVolume());
			poi.sleeperVolumes.Add(volume);
		}
		world.prefabInstances.Add(poi);
		return poi;
	}

	/// <summary>
	/// Clears RebirthManager records and every purge display field that the sleeper volume tests
	/// read or write; those tests call it both before and in finally.
	/// </summary>
	static void ResetPurge()
	{
		RebirthManager.Cleanup();
		RebirthVariables.purgeDisplay = false;
		RebirthVariables.purgePrefabName = "";
		RebirthVariables.purgePrefabPosition = Vector3.zero;
		RebirthVariables.currentPrefab = "";
		RebirthVariables.maxSleeperVolumeCount = 0;
		RebirthVariables.currentSleeperEntityCount = 0;
		RebirthVariables.currentSleeperVolumeCount = 0;
		RebirthVariables.currentSleeperVolumePerc = 0f;
		RebirthVariables.clearedSleeperVolumeCount = 0;
		RebirthVariables.totalSleeperVolumeCount = 0;
		RebirthVariables.currentPOITier = 0;
		RebirthVariables.activatingSleeperVolumes = false;
	}

	[Fact]
	public void GetPrefabAtPosition_PrefersPoiWithVolumesOverStreetTile()
	{
		var world = TestWorld.Start();
		// The street tile and the hideui POI span 100..120, and the house spans 95..115, so the
		// point 105.5 lies in all three and only the house is expected.
		Poi(world, "street_01", "streettile", new Vector3i(100, 60, 100), new SleeperVolume());
		Poi(world, "hidden_01", "hideui", new Vector3i(100, 60, 100), new SleeperVolume());
		PrefabInstance house = Poi(world, "house_01", "residential", new Vector3i(95, 60, 95), new SleeperVolume());
		PrefabInstance empty = Poi(world, "park_01", "", new Vector3i(300, 60, 300));

		Assert.Same(house, RebirthUtilities.GetPrefabAtPosition(new Vector3(105.5f, 61f, 105.5f)));
		// A POI without sleeper volumes is still returned when it is the only one at the point.
		Assert.Same(empty, RebirthUtilities.GetPrefabAtPosition(new Vector3(310f, 61f, 310f)));
		Assert.Null(RebirthUtilities.GetPrefabAtPosition(new Vector3(-50f, 61f, -50f)));
	}

	[Fact]
	public void CheckSleeperVolumes_CountsWakesThenClearsPoi()
	{
		var world = TestWorld.Start();
		ResetPurge();
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.entityName = "Alice";
		player.biomeStandingOn = new BiomeDefinition { m_sBiomeName = "pine_forest" };
		// One volume is cleared with 4 spawned, one is fighting with 2 spawned, and one is waiting
		// and not yet spawned.
		var cleared = new SleeperVolume { wasCleared = true, numSpawned = 4, isSpawned = true };
		var fighting = new SleeperVolume { numSpawned = 2, isSpawned = true };
		var waiting = new SleeperVolume();
		PrefabInstance house = Poi(world, "house_01", "residential", new Vector3i(100, 60, 100), cleared, fighting, waiting);
		var corner = new Vector3(100, 60, 100);
		try
		{
			GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(house, player, 0));
			GameManager.Instance.RunCoroutines();
			Assert.True(RebirthVariables.purgeDisplay);
			// Two volumes are not cleared; one of three is cleared.
			Assert.Equal(2, RebirthVariables.currentSleeperVolumeCount);
			Assert.Equal(3, RebirthVariables.currentSleeperEntityCount);
			Assert.Equal(1, RebirthVariables.clearedSleeperVolumeCount);
			Assert.Equal(3, RebirthVariables.totalSleeperVolumeCount);
			// The percentage is of volumes still open: 2 of 3 gives 66.667, compared to 3 decimal
			// places.
			Assert.Equal(2f / 3f * 100f, RebirthVariables.currentSleeperVolumePerc, 3);
			// The checkSleeperVolumes flag reads false once the coroutine has finished.
			Assert.False(RebirthVariables.checkSleeperVolumes);
			// Few enough volumes are left for the tier, so the waiting one is woken.
			Assert.True(waiting.isSpawned);
			// POI records are keyed by prefab name and the bounding box corner.
			Assert.True(RebirthManager.IsPrefabDiscovered("house_01", corner));
			Assert.Equal(0, RebirthManager.GetTotalPurgeKills("house_01", corner));

			// Now all three volumes are cleared, with 4, 2 and 3 spawned.
			fighting.wasCleared = true;
			waiting.wasCleared = true;
			waiting.numSpawned = 3;
			GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(house, player, 0));
			GameManager.Instance.RunCoroutines();
			Assert.False(RebirthVariables.purgeDisplay);
			Assert.True(RebirthManager.IsPrefabCleared("house_01", corner));
			// The kills for player 7 are 4 + 2 + 3 = 9.
			Assert.Equal(9, RebirthManager.GetTotalKills(7));
			// The cleared POI counts toward the biome the player is standing on.
			Assert.Equal(1, RebirthManager.GetTotalClearedPrefabCount("pine_forest"));

			// A cleared POI only hides the display.
			RebirthVariables.purgeDisplay = true;
			GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(house, player, 0));
			GameManager.Instance.RunCoroutines();
			Assert.False(RebirthVariables.purgeDisplay);
		}
		finally
		{
			ResetPurge();
		}
	}

	[Fact]
	public void CheckSleeperVolumes_ForClient_SendsPurgeDisplay()
	{
		var world = TestWorld.Start();
		ResetPurge();
		var player = world.Spawn<EntityPlayerLocal>(7);
		// One volume is cleared with 1 spawned; the other is open and fighting with 2.
		PrefabInstance shop = Poi(world, "shop_02", "commercial", new Vector3i(200, 60, 200), new SleeperVolume { wasCleared = true, numSpawned = 1 }, new SleeperVolume { numSpawned = 2, isSpawned = true });
		try
		{
			// The client shows another POI: the counts are not taken.
			RebirthVariables.purgePrefabName = "other_01";
			// The trailing true takes the client path, which sends a purge display package even
			// when the names differ.
			GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(shop, player, 0, true));
			GameManager.Instance.RunCoroutines();
			Assert.Contains(ConnectionManager.Instance.Sent, s => s.package is NetPackageUpdatePurgeDisplay);
			Assert.Equal(0, RebirthVariables.currentSleeperVolumeCount);

			RebirthVariables.purgePrefabName = "shop_02";
			RebirthVariables.purgePrefabPosition = new Vector3(200, 60, 200);
			// Name and position now match: 1 open volume of 2 gives 50%, with 2 entities, and the
			// tier comes from the POI's DifficultyTier of 1.
			GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(shop, player, 0, true));
			GameManager.Instance.RunCoroutines();
			Assert.Equal(1, RebirthVariables.currentSleeperVolumeCount);
			Assert.Equal(1, RebirthVariables.maxSleeperVolumeCount);
			Assert.Equal(2, RebirthVariables.currentSleeperEntityCount);
			Assert.Equal(1, RebirthVariables.clearedSleeperVolumeCount);
			Assert.Equal(2, RebirthVariables.totalSleeperVolumeCount);
			Assert.Equal(1, RebirthVariables.currentPOITier);
			Assert.Equal(50f, RebirthVariables.currentSleeperVolumePerc);
			// The scenario display package turned the client's purge display on.
			Assert.True(RebirthVariables.purgeDisplay);
		}
		finally
		{
			ResetPurge();
		}
	}

	[Fact]
	public void ActivateSleeperVolumes_WaitsUntilFewAreLeftForTheTier()
	{
		var world = TestWorld.Start();
		ResetPurge();
		var player = world.Spawn<EntityPlayerLocal>(7);
		// Six fresh volumes; only the first starts cleared and spawned.
		var volumes = Enumerable.Range(0, 6).Select(i => new SleeperVolume()).ToList();
		volumes[0].wasCleared = true;
		volumes[0].isSpawned = true;
		try
		{
			// Tier 2 and 5 of 6 volumes open: more than tier + 1, nothing wakes.
			GameManager.Instance.StartCoroutine(RebirthUtilities.activateSleeperVolumes(volumes, player, "tower_01", Vector3.one, 2));
			GameManager.Instance.RunCoroutines();
			Assert.All(volumes.Skip(1), v => Assert.False(v.isSpawned));
			// currentPrefab is set even when no volume wakes.
			Assert.Equal("tower_01", RebirthVariables.currentPrefab);

			// Clearing two more leaves 3 open, which equals tier + 1, so every remaining volume
			// wakes.
			volumes[1].wasCleared = volumes[1].isSpawned = true;
			volumes[2].wasCleared = volumes[2].isSpawned = true;
			GameManager.Instance.StartCoroutine(RebirthUtilities.activateSleeperVolumes(volumes, player, "tower_01", Vector3.one, 2));
			GameManager.Instance.RunCoroutines();
			Assert.All(volumes, v => Assert.True(v.isSpawned));
			// The activating flag is back to false once the coroutine ends.
			Assert.False(RebirthVariables.activatingSleeperVolumes);
		}
		finally
		{
			ResetPurge();
		}
	}

	[Fact]
	public void ClassAttributeProgress_RaisesClassExpertiseAndPerk()
	{
		RebirthVariables.customScenario = "none";
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.Buffs.SetCustomVar("$ActiveClass_FR", 10f);
		player.Progression.SetLevel("zalrodexattberserker", 1);
		player.Progression.SetLevel("ZalroDexPerkRage", 0);
		player.Progression.SetLevel("ZalroDexPerkMelee", 0);
		TestWorld.Item("geneticBlueprintStrength");
		TestWorld.Item("geneticBlueprintDexterity");
		// KeepProgressTables returns a delegate that restores the progress tables this test writes
		// into.
		System.Action restore = TestWorld.KeepProgressTables();
		RebirthVariables.localVariables["$varZalroDexBerserkerPercUnit"] = 4.5f;
		try
		{
			// Not a progress value: nothing happens.
			RebirthUtilities.ProcessAttribute(player, "$varZalroDexBerserkerLvl");
			Assert.Equal(1, player.Progression.GetProgressionValue("zalrodexattberserker").Level);

			// A progress value of 4.5 takes the class from level 1 to level 4 and raises both
			// perks and the rage buff to their first level.
			RebirthUtilities.ProcessAttribute(player, "$varZalroDexBerserkerPercUnit");
			Assert.Equal(4, player.Progression.GetProgressionValue("zalrodexattberserker").Level);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkRage").Level);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkMelee").Level);
			Assert.True(player.Buffs.HasBuff("ZalroDexBeserkerRageTier1"));
			Assert.Equal(4f, RebirthVariables.localConstants["$varZalroDexBerserkerLvl"]);
			// The same 4.5 progress is copied into the perk and rage progress entries.
			Assert.Equal(4.5f, RebirthVariables.localConstants["$varZalroDexPerk2PercUnit"]);
			Assert.Equal(4.5f, RebirthVariables.localVariables["$varZalroDexRagePercUnit"]);
			Assert.True(player.Progression.bProgressionStatsChanged);
			Assert.Contains(GameManager.TooltipsShown, t => t.player == player && t.text.Contains("Level 4"));
			// The player's level cvar is only written by a coroutine, so it reads 4 after
			// RunCoroutines and not before.
			GameManager.Instance.RunCoroutines();
			Assert.Equal(4f, player.Buffs.GetCustomVar("$varZalroDexBerserkerLvl"));

			// The next call moves the perk one table entry on.
			RebirthUtilities.ProcessAttribute(player, "$varZalroDexBerserkerPercUnit", true);
			Assert.Equal(2, player.Progression.GetProgressionValue("ZalroDexPerkMelee").Level);
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void GeneticsProgress_AddsByPlayerLevelTierAndUnlocksCrafting()
	{
		RebirthVariables.customScenario = "none";
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.Progression.Level = 15;
		player.Progression.SetLevel("attfortitude", 1);
		player.Progression.SetLevel("craftingStrength", 0);
		var strengthCrafting = new ProgressionClass { Name = "craftingStrength" };
		player.Progression.GetProgressionValue("craftingStrength").ProgressionClass = strengthCrafting;
		System.Action restore = TestWorld.KeepProgressTables();
		RebirthVariables.customGeneticsXPMultiplier = "100";
		// Tier thresholds are 10, 20, 30 and 40 player levels, and tier n adds n progress.
		for (int tier = 1; tier <= 4; tier++)
		{
			RebirthVariables.localConstants["$varZalroDexPlayerLevelTier" + tier + "_Cst"] = tier * 10;
			RebirthVariables.localConstants["$varZalroDexLootTestTier" + tier] = tier;
		}
		RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 1f;
		try
		{
			// Level 15 is in the second band: tier 2 adds 2.
			RebirthUtilities.ProcessGeneticsLBD(player, "Strength", "LootTest");
			// 1 + 2 = 3 progress, so fortitude level 3 and crafting level 10.
			Assert.Equal(3f, RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"]);
			Assert.Equal(3, player.Progression.GetProgressionValue("attfortitude").Level);
			Assert.Equal(3f, RebirthVariables.localConstants["$varZalroDexStrengthLvl"]);
			Assert.Equal(10, player.Progression.GetProgressionValue("craftingStrength").Level);
			// One crafting check records the player and the move from 0 to 10, and one crafting
			// notification is shown.
			Assert.Equal((player, 0, 10), strengthCrafting.CraftingChecks.Single());
			Assert.Single(player.PlayerUI.xui.CollectedItemList.CraftingSkillNotifications);

			// Progress stops at the trait's maximum.
			RebirthUtilities.ProcessGeneticsLBD(player, "Strength", "LootTest", 100f);
			Assert.Equal(10f, RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"]);
			Assert.Equal(10, player.Progression.GetProgressionValue("attfortitude").Level);
			Assert.Equal(20, player.Progression.GetProgressionValue("craftingStrength").Level);

			// A level on a band's upper bound is in that band: 20 adds tier 2's 2.
			player.Progression.Level = 20;
			// Progress is reset to 1 so that the band at level 20 can be checked alone.
			RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 1f;
			RebirthUtilities.ProcessGeneticsLBD(player, "Strength", "LootTest");
			Assert.Equal(3f, RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"]);
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void AchievementProgress_LevelsAtThresholdsAndStopsAtTheTop()
	{
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.Progression.SetLevel("ZalroDexHeadshots", 0);
		const string tag = "$varZalroDexHeadshotsExp";
		System.Action restore = TestWorld.KeepProgressTables();
		// The level thresholds are 2 and 4 progress, and the counter starts at 1.
		RebirthVariables.localConstants[tag + "Lvl1_Cst"] = 2f;
		RebirthVariables.localConstants[tag + "Lvl2_Cst"] = 4f;
		RebirthVariables.localVariables[tag] = 1f;
		try
		{
			// One call adds 1: 1 becomes 2, which reaches the first threshold. The text gets the
			// new level in {0}, and Perc2 is 2 of the next threshold 4, or 50.
			RebirthUtilities.ProcessAchievement(player, tag, "Headshots level {0}");
			Assert.Equal(2f, RebirthVariables.localVariables[tag]);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexHeadshots").Level);
			Assert.Contains(GameManager.TooltipsShown, t => t.text == "Headshots level 1");
			Assert.Equal(50f, RebirthVariables.localConstants[tag + "Perc2_Cst"]);
			Assert.Equal(50f, player.Buffs.GetCustomVar(tag + "Perc2_Cst"));

			// Three more calls reach 4 and level 2; the third call finds the top threshold and
			// leaves the value at 4.
			RebirthUtilities.ProcessAchievement(player, tag, "");
			RebirthUtilities.ProcessAchievement(player, tag, "");
			RebirthUtilities.ProcessAchievement(player, tag, "");
			Assert.Equal(4f, RebirthVariables.localVariables[tag]);
			Assert.Equal(2, player.Progression.GetProgressionValue("ZalroDexHeadshots").Level);
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void ClassLookups_ByNameAndIdWithMaxima()
	{
		// The Hunter maximum is saved here and restored in finally, since the table is shared.
		int hunterMax = RebirthVariables.localClassProgressionMax["Hunter"];
		RebirthVariables.localClassProgressionMax["Hunter"] = 15;
		try
		{
			// Id 4 maps to Soldier and id 1 to hunter. Name lookups ignore case. An unknown id
			// gives "none" and an unknown name gives 0.
			Assert.Equal("Soldier", RebirthUtilities.GetClassNameFromID(4f));
			Assert.Equal("none", RebirthUtilities.GetClassNameFromID(99f));
			Assert.Equal(1f, RebirthUtilities.GetIDFromClassName("hunter"));
			Assert.Equal(0f, RebirthUtilities.GetIDFromClassName("nobody"));
			// The maximum is read by name or by id; Thug gives 10, as does an expertise name in
			// either case.
			Assert.Equal(15, RebirthUtilities.GetClassProgressionMax("Hunter"));
			Assert.Equal(15, RebirthUtilities.GetClassProgressionMax(1f));
			Assert.Equal(10, RebirthUtilities.GetClassProgressionMax("Thug"));
			Assert.Equal(10, RebirthUtilities.GetExpertiseProgressionMax("Bows"));
			Assert.Equal(10, RebirthUtilities.GetExpertiseProgressionMax("bows"));
		}
		finally
		{
			RebirthVariables.localClassProgressionMax["Hunter"] = hunterMax;
		}
	}

	[Fact]
	public void AddItem_BeltThenBagThenDropped()
	{
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.position = new Vector3(1, 2, 3);
		ItemClass nail = TestWorld.Item("resourceNailTest");
		ItemClass pistol = TestWorld.Item("gunPistolTest");
		pistol.HasQuality = true;

		// The pistol goes to the belt inventory as one item with quality 4.
		RebirthUtilities.AddItem(player, "gunPistolTest", 3, 4, 1);
		Assert.Equal(1, player.inventory.GetItemCount(new ItemValue(pistol.Id)));
		Assert.Equal(4, player.inventory.items.First(s => s != null && s.itemValue.type == pistol.Id).itemValue.Quality);

		// Nails go to the bag and not to the belt.
		RebirthUtilities.AddItem(player, "resourceNailTest", 5);
		Assert.Equal(5, player.bag.GetItemCount(new ItemValue(nail.Id)));
		Assert.Equal(0, player.inventory.GetItemCount(new ItemValue(nail.Id)));

		// Every bag slot is filled, so the next nails cannot be stored.
		for (int i = 0; i < player.bag.items.Length; i++)
		{
			player.bag.items[i] = new ItemStack(new ItemValue(nail.Id), 1);
		}
		RebirthUtilities.AddItem(player, "resourceNailTest", 2);
		// The two nails are dropped as one stack at the player's position.
		var dropped = Assert.Single(GameManager.Instance.ItemsDropped);
		Assert.Equal(2, dropped.stack.count);
		Assert.Equal(player.position, dropped.position);
	}

	[Fact]
	public void EquippedItemsAndMods_MatchIgnoringCase()
	{
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		ItemClass helmet = TestWorld.Item("armorHelmetTest");
		ItemClass plating = TestWorld.Item("modArmorPlatingTest");
		Assert.False(RebirthUtilities.HasEquippedItem(player, "armorHelmetTest"));
		// A null player gives false instead of failing.
		Assert.False(RebirthUtilities.HasEquippedItem(null, "armorHelmetTest"));

		// The helmet's first mod slot is null, so mod lookups must pass over empty slots.
		var worn = new ItemValue(helmet.Id) { Modifications = new[] { null, new ItemValue(plating.Id) } };
		player.equipment.SetSlotItem(2, worn);
		Assert.True(RebirthUtilities.HasEquippedItem(player, "ARMORHELMETTEST"));
		Assert.False(RebirthUtilities.HasEquippedItem(player, "armorBootsTest"));
		Assert.True(RebirthUtilities.HasMod(player, "modarmorplatingtest"));
		Assert.False(RebirthUtilities.HasMod(player, "modOtherTest"));
	}

	[Fact]
	public void Particles_OnePerBlock_NotOnDedicatedServer()
	{
		TestWorld.Start();
		var pos = new Vector3i(4, 10, -3);
		// addParticles raises the effect one block: (4, 10, -3) becomes (4, 11, -3).
		RebirthUtilities.addParticles("p_fire", pos);
		ParticleEffect fire = GameManager.Instance.blockParticleEffects[pos];
		Assert.Equal("p_fire", fire.debugName);
		Assert.Equal(new Vector3(4, 11, -3), fire.pos);
		Assert.True(ParticleEffect.IsAvailable("p_fire"));

		// addParticlesCentered adds 0.5 to x and z and keeps y, and it replaces the effect at that
		// block, since there is one per position.
		RebirthUtilities.addParticlesCentered("p_smoke", pos);
		ParticleEffect smoke = GameManager.Instance.blockParticleEffects[pos];
		Assert.Equal("p_smoke", smoke.debugName);
		Assert.Equal(new Vector3(4.5f, 10, -2.5f), smoke.pos);
		// An unknown effect name leaves the existing effect in place.
		RebirthUtilities.addParticlesCentered("NoParticle", pos);
		Assert.Same(smoke, GameManager.Instance.blockParticleEffects[pos]);

		RebirthUtilities.removeParticles(pos);
		Assert.Empty(GameManager.Instance.blockParticleEffects);

		// On a dedicated server neither add call creates an effect.
		GameManager.IsDedicatedServer = true;
		try
		{
			RebirthUtilities.addParticles("p_fire", pos);
			RebirthUtilities.addParticlesCentered("p_smoke", pos);
			Assert.Empty(GameManager.Instance.blockParticleEffects);
		}
		finally
		{
			GameManager.IsDedicatedServer = false;
		}
	}

	[Fact]
	public void AddNewWaypoint_MarksPoiCenter()
	{
		var world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(7);
		PrefabInstance house = Poi(world, "house_01", "", new Vector3i(100, 60, 100));
		// A null POI adds no waypoint.
		RebirthUtilities.AddNewWaypoint(null, player, "ui_game_symbol_house");
		Assert.Empty(NavObjectManager.Instance.NavObjectList);

		// The waypoint sits at the box centre: corner (100, 60, 100) plus half of (20, 10, 20)
		// gives (110, 65, 110).
		RebirthUtilities.AddNewWaypoint(house, player, "ui_game_symbol_house");
		NavObject nav = Assert.Single(NavObjectManager.Instance.NavObjectList);
		Assert.Equal("waypoint", nav.NavObjectClass.NavObjectClassName);
		Assert.Equal(new Vector3(110, 65, 110), nav.position);
		Assert.Equal("ui_game_symbol_house", nav.spriteName);
		Assert.Equal("house_01", nav.name);
		Assert.True(nav.IsActive);
		Assert.True(nav.UseOverrideColor);
	}

	[Fact]
	public void CanBeLooted_TraderAreaOnlyWithOption_PlayerStorageAlways()
	{
		var world = TestWorld.Start();
		// The trader area spans 0..50 on each axis.
		world.TraderAreas.Add(new TraderArea(new Vector3i(0, 0, 0), new Vector3i(50, 50, 50)));
		var storagePos = new Vector3i(10, 5, 10);
		var lootPos = new Vector3i(12, 5, 10);
		var outsidePos = new Vector3i(80, 5, 10);
		world.Place(new TileEntityLootContainer(null) { bPlayerStorage = true }, storagePos);
		world.Place(new TileEntityLootContainer(null), lootPos);
		world.Place(new TileEntityLootContainer(null), outsidePos);
		RebirthVariables.customLootTraderArea = false;

		// Player storage inside the area can be looted, a plain container there cannot, and
		// positions outside the area, with or without a container, can.
		Assert.True(RebirthUtilities.CanBeLooted(storagePos, BlockValue.Air, 0));
		Assert.False(RebirthUtilities.CanBeLooted(lootPos, BlockValue.Air, 0));
		Assert.True(RebirthUtilities.CanBeLooted(outsidePos, BlockValue.Air, 0));
		Assert.True(RebirthUtilities.CanBeLooted(new Vector3i(-5, 5, -5), BlockValue.Air, 0));

		RebirthVariables.customLootTraderArea = true;
		try
		{
			// With the option on, the container inside the trader area can be looted too.
			Assert.True(RebirthUtilities.CanBeLooted(lootPos, BlockValue.Air, 0));
		}
		finally
		{
			RebirthVariables.customLootTraderArea = false;
		}
	}
}
