/*
 * Tests how scenario records persist and reach a client. Hires and POI records are written per
 * save name under a temporary user data folder: unloading the world stores them, and setting the
 * save name back loads them again. The other tests check that a client marks a biome purged from
 * the server's cleared count, that purge icons come back after a world unload, and that one bad
 * option value does not stop the others from loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ScenarioRecordTests
{
	[Fact]
	public void Record_HiresAndPurgeSurviveAContinueOfTheSave_AnotherSaveDoesntSeeThem()
	{
		World world = TestWorld.Start();
		RebirthManager.Cleanup();
		string userDir = GameIO.UserGameDataDir;
		// A unique temporary folder keeps the saved records away from real user data; finally
		// deletes it and puts the old path back.
		GameIO.UserGameDataDir = Path.Combine(Path.GetTempPath(), "ScenarioRecordTests" + Guid.NewGuid().ToString("N"));
		GamePrefs.Set(EnumGamePrefs.GameWorld, "Navezgane");
		GamePrefs.Set(EnumGamePrefs.GameName, "MySave");
		try
		{
			RebirthManager.AddHire(1, 100, "Bob", "npcBob", new Vector3(1.25f, 2f, 3f), Vector3.zero, new Vector3(4f, 5f, 6f), new Vector3(0f, 90f, 0f), 0, 0, 0, true);
			RebirthManager.UpdateHireInfo(100, "order", "guard");
			RebirthManager.AddDiscoveredPrefab("shop", new Vector3(50f, 60f, 10f), new Vector3(10f, 10f, 10f), 3, -1, new Dictionary<int, string>(), "desert");
			RebirthManager.AddPrefab("house", new Vector3(10f, 60f, 10f), new Vector3(20f, 10f, 20f), 2, 12, new Dictionary<int, string> { { 1, "Me" } }, "desert");
			// The first redemption returns the 12 kills given to the house; after the reload it
			// returns 0.
			Assert.Equal(12, RebirthManager.AutoRedeemKills(1));
			// Unloading stores the records under MySave, so the OtherSave name finds none of them.
			world.UnloadWorld();

			GamePrefs.Set(EnumGamePrefs.GameName, "OtherSave");
			Assert.Empty(RebirthManager.playerHires);
			Assert.Empty(RebirthManager.DiscoveredPrefabs);
			Assert.Equal(0, RebirthManager.GetTotalClearedPrefabCount("desert"));
			world.UnloadWorld();

			GamePrefs.Set(EnumGamePrefs.GameName, "MySave");
			var bob = Assert.Single(RebirthManager.playerHires);
			// The order set with UpdateHireInfo reads back as 2 after the reload.
			Assert.Equal((1, 100, "Bob", 2, true), (bob.playerID, bob.hireID, bob.name, bob.order, bob.playerSpawned));
			Assert.Equal((new Vector3(1.25f, 2f, 3f), new Vector3(4f, 5f, 6f), new Vector3(0f, 90f, 0f)), (bob.spawnPosition, bob.reSpawnPosition, bob.reSpawnRotation));
			Assert.True(RebirthManager.IsPrefabDiscovered("shop", new Vector3(50f, 60f, 10f)));
			// The -1 passed to AddDiscoveredPrefab is kept as the purge kill count.
			Assert.Equal(-1, RebirthManager.GetTotalPurgeKills("shop", new Vector3(50f, 60f, 10f)));
			Assert.Equal(1, RebirthManager.GetTotalClearedPrefabCount("desert"));
			Assert.Equal(12, RebirthManager.GetTotalKills(1));
			Assert.Equal(0, RebirthManager.AutoRedeemKills(1));
		}
		finally
		{
			GamePrefs.Values.Remove(EnumGamePrefs.GameName);
			GamePrefs.Values.Remove(EnumGamePrefs.GameWorld);
			RebirthManager.Cleanup();
			Directory.Delete(GameIO.UserGameDataDir, true);
			GameIO.UserGameDataDir = userDir;
		}
	}

	[Fact]
	public void ClientPurgeCheck_TheServersCountOfAFullyClearedBiomeMarksItPurged()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayerLocal>(1);
		player.biomeStandingOn = new BiomeDefinition { m_sBiomeName = "clientBiome" };
		PlayerPatchTests.PlacePoi(world, "poiClient", new Vector3i(0, 0, 0), 1, "clientBiome");
		RebirthVariables.purgeBiomes.Remove("clientBiome");
		ConnectionManager.Instance.isServer = false;
		try
		{
			// The server's answer arrives: one of the biome's one POI is cleared.
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			writer.Write(1);
			writer.Write(true);
			writer.Write(1);
			writer.Write(1);
			stream.Position = 0;
			var answer = new NetPackageCheckPurgeProgress();
			answer.read(new PooledBinaryReader(stream));
			answer.ProcessPackage(world, GameManager.Instance);

			GameManager.Instance.StartCoroutine(RebirthUtilities.CheckPurgeProgress(player, false));
			GameManager.Instance.RunCoroutines();
			// The label shows cleared POIs over the biome's total POIs.
			Assert.Equal("1/1", RebirthVariables.purgeLabel);
			Assert.Equal(1f, player.Buffs.GetCustomVar("$PurgeBiomeCleared_clientBiome"));
		}
		finally
		{
			ConnectionManager.Instance.isServer = true;
			RebirthVariables.purgeBiomes.Remove("clientBiome");
			RebirthVariables.purgeLabel = "";
		}
	}

	[Fact]
	public void PurgeIcons_AClientAsksOnce_TheNextGameAfterAWorldUnloadGetsThemToo()
	{
		EntityPlayerLocal player = PlayerPatchTests.StartLive("desert");
		void AddPrefabs()
		{
			RebirthManager.AddPrefab("house", new Vector3(100f, 40f, 200f), new Vector3(20f, 10f, 30f), 1, 5, new Dictionary<int, string>(), "desert");
			RebirthManager.AddDiscoveredPrefab("shop", new Vector3(0f, 40f, 0f), new Vector3(10f, 10f, 10f), 3, -1, new Dictionary<int, string>(), "desert");
		}
		AddPrefabs();
		RebirthVariables.customScenario = "purge";
		RebirthVariables.purgePrefabsLoaded = false;
		ConnectionManager.Instance.isServer = false;
		string[] icons = { "purge_waypoint", "discovered_waypoint_3" };
		try
		{
			// Time moves on 4 seconds between updates, and the two updates send exactly one
			// request to the server.
			player.OnUpdateLive();
			Time.time += 4f;
			player.OnUpdateLive();
			Assert.Single(ConnectionManager.Instance.Sent, sent => sent.package is NetPackageGetPurgePrefabs && sent.toServer);
			// One icon is expected per record, in the order the records were added.
			Assert.Equal(icons, NavObjectManager.Instance.NavObjectList.ConvertAll(icon => icon.NavObjectClass.NavObjectClassName));

			// The purge game's world unloads; the player starts a single player game in it.
			player.world.UnloadWorld();
			player.world.SpawnEntityInWorld(player);
			AddPrefabs();
			ConnectionManager.Instance.isServer = true;
			ConnectionManager.Instance.IsSinglePlayer = true;
			// A new NavObjectManager makes sure only icons created in the new game are counted.
			NavObjectManager.Instance = new NavObjectManager();
			Time.time += 4f;
			player.OnUpdateLive();
			Assert.Equal(icons, NavObjectManager.Instance.NavObjectList.ConvertAll(icon => icon.NavObjectClass.NavObjectClassName));
		}
		finally
		{
			ConnectionManager.Instance.isServer = true;
			ConnectionManager.Instance.IsSinglePlayer = false;
			RebirthVariables.customScenario = "none";
			RebirthVariables.purgePrefabsLoaded = false;
			RebirthManager.Cleanup();
			Time.time = 0f;
		}
	}

	[Fact]
	public void Options_OneBadValue_TheWindowStillOpensWithTheOthers()
	{
		string userDir = GameIO.UserGameDataDir;
		GameIO.UserGameDataDir = Path.Combine(Path.GetTempPath(), "ScenarioRecordTests" + Guid.NewGuid().ToString("N"));
		string path = CustomGameOptions.GetOptionsPath(false);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// The empty customMaxJobs value and the "no" horde night value are not valid, so those
		// options keep 3 and true while the other two options load.
		File.WriteAllText(path, "<options><property name=\"customScenario\" value=\"purge\"/><property name=\"customMaxJobs\" value=\"\"/><property name=\"customHordeNight\" value=\"no\"/><property name=\"customJobsToNextTier\" value=\"7\"/></options>");
		RebirthVariables.customMaxJobs = 3;
		RebirthVariables.customHordeNight = true;
		try
		{
			new XUiC_NewContinueGame().OnOpen();
			Assert.Equal(("purge", 3, true, 7), (RebirthVariables.customScenario, RebirthVariables.customMaxJobs, RebirthVariables.customHordeNight, RebirthVariables.customJobsToNextTier));
		}
		finally
		{
			RebirthVariables.customScenario = "none";
			RebirthVariables.customJobsToNextTier = 10;
			Directory.Delete(GameIO.UserGameDataDir, true);
			GameIO.UserGameDataDir = userDir;
		}
	}
}
