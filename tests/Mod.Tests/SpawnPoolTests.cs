using System;
using System.Collections.Generic;
using Xunit;

/// <summary>The host starting a game with its entity groups loaded, as it does after the options are read.</summary>
public static class TestGame
{
	/// <summary>
	/// The host loads these entity groups (each class at chance 1) and starts a game in the world;
	/// the returned action takes the groups away and puts back the pools as they were.
	/// </summary>
	public static Action Start(World _world, params (string name, List<int> classIds)[] _groups)
	{
		var pools = (RebirthUtilities.generalGroups, RebirthUtilities.biomeGroups, RebirthUtilities.bloodMoonGroups);
		var hordeNight = new List<HNPGroupRebirth>(RebirthUtilities.HNPGroups);
		foreach ((string name, List<int> classIds) in _groups)
		{
			EntityGroups.list[name] = classIds.ConvertAll(id => new SEntityClassAndProb { entityClassId = id, prob = 1f });
		}
		ModEvents.GameStartDone.Invoke(_world);
		return () =>
		{
			foreach ((string name, List<int> _) in _groups)
			{
				EntityGroups.list.Remove(name);
			}
			ModEvents.GameStartDone.Invoke(_world);
			(RebirthUtilities.generalGroups, RebirthUtilities.biomeGroups, RebirthUtilities.bloodMoonGroups) = pools;
			RebirthUtilities.HNPGroups.Clear();
			RebirthUtilities.HNPGroups.AddRange(hordeNight);
		};
	}
}

public class SpawnPoolTests
{
	[Fact]
	public void GameStart_SleeperVolumesWakeAtGamestages20And150FromTheGeneralPool_TiersTheHostLacksStayEmpty()
	{
		World world = TestWorld.Start();
		RebirthVariables.customScenario = "none";
		RebirthVariables.customGamestageMultiplier = "100";
		List<int> classes = PlayerPatchTests.DeclareClasses(typeof(EntityZombie), "zombie", "testSleeperLow", "testSleeperFeral", "testSleeperOfTheVolume");
		EntityClass.list[classes[1]].Properties.SetValue("Tags", "zombie");
		// Of the tiers the two bands draw from, the host holds only sleepersLow and sleepersFeralLow.
		Action restore = TestGame.Start(world, ("sleepersLow", classes.GetRange(0, 1)), ("sleepersFeralLow", classes.GetRange(1, 1)), ("testSleepers", classes.GetRange(2, 1)));
		EntityPlayer player = world.Spawn<EntityPlayer>(1);
		GameStats.Values[EnumGameStats.GameStageAdd] = 1f;
		int gameStage = RebirthVariables.gameStage;
		try
		{
			Assert.Empty(RebirthUtilities.sleepersLowMed);
			Assert.Contains(RebirthUtilities.HNPGroups, group => group.entityId == classes[1]);
			foreach ((int level, int sleeper) in new[] { (20, classes[0]), (150, classes[1]) })
			{
				player.Progression.Level = level;
				var volume = new SleeperVolume { groupName = "testSleepers" };
				volume.spawnPointList.Add(new SleeperVolume.SpawnPoint { blockID = TestWorld.Block<BlockSleeper>("testSleeper").blockID });
				volume.UpdatePlayerTouched(world, player);
				volume.UpdateSpawn(world);
				Assert.Equal(level, RebirthVariables.gameStage);
				Assert.Equal(sleeper, world.Entities.list[world.Entities.list.Count - 1].entityClass);
			}
		}
		finally
		{
			restore();
			RebirthVariables.gameStage = gameStage;
			GameStats.Values.Remove(EnumGameStats.GameStageAdd);
			classes.ForEach(id => EntityClass.list.Remove(id));
		}
	}
}
