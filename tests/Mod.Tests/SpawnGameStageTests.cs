/*
 * Checks two things: a live update at level 600 sets the biome gamestage band, and a wandering
 * horde spawns from the band of its highest-level target. Sleeper groups are loaded through
 * TestGame.Start and a WanderingHorde stage definition is registered for the horde. Each horde's
 * spawner is then updated twice, and the classes spawned are read from the world's entity list,
 * leaving out the player. The finally block puts back the groups, options, horde definition,
 * declared classes, gamestages and herd flag that the run changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpawnGameStageTests
{
	[Fact]
	public void GameStages_ALiveUpdateAt600SetsTheBiomeBand_AHordeTakesTheBandOfItsHighestTarget()
	{
		EntityPlayerLocal player = PlayerPatchTests.StartLive("snow");
		World world = player.world;
		RebirthVariables.customGamestageMultiplier = "100";
		RebirthVariables.customEventsFrequency = "0";
		// sleepersLow is in the bands up to 130, sleepersFeralLow from 70, sleepersTaintedLow from 330.
		List<int> classes = PlayerPatchTests.DeclareClasses(typeof(EntityZombie), "zombie", "testSleeperLow", "testSleeperFeral", "testSleeperTainted");
		// testWandering holds only the low sleeper class, so any spawn that comes from the horde's
		// own group is classes[0].
		Action restore = TestGame.Start(world, ("sleepersLow", classes.GetRange(0, 1)), ("sleepersFeralLow", classes.GetRange(1, 1)), ("sleepersTaintedLow", classes.GetRange(2, 1)), ("testWandering", classes.GetRange(0, 1)));
		var wandering = new GameStageDefinition("WanderingHorde");
		wandering.stages.Add(new GameStageDefinition.Stage { stageNum = 0, spawnGroups = { new GameStageDefinition.SpawnGroup { groupName = "testWandering", spawnCount = 2 } } });
		GameStageDefinition.List["WanderingHorde"] = wandering;
		// Gives the classes of every entity except the player, in spawn order, so later asserts
		// can index the spawns of each step.
		List<int> Spawned() => world.Entities.list.FindAll(entity => entity != player).ConvertAll(entity => entity.entityClass);
		try
		{
			player.Progression.Level = 600;
			player.OnUpdateLive();
			new SpawnManagerBiomes(world).Update("testWandering", Vector3.zero);
			// Level 600 is past 330, where the tainted tier starts, so the biome spawn at the
			// origin gives only the tainted sleeper even though the group named is testWandering.
			Assert.Equal(new[] { classes[2] }, Spawned());

			var director = new AIDirector { World = world };
			var players = new AIDirectorPlayerManagementComponent();
			director.components.Add(players);
			var hordes = new AIDirectorWanderingHordeComponent(director);
			players.AddPlayer(new EntityPlayer { entityId = 2, Progression = { Level = 40 } });
			hordes.StartSpawning(AIWanderingHordeSpawner.SpawnType.Horde);
			// Each update spawns one entity, so after two updates the list grows from one entry to
			// three.
			hordes.spawners[0].Update(world, 1f);
			hordes.spawners[0].Update(world, 1f);
			// The band of 40 holds only the low sleeper, which a horde does not draw twice in a row:
			// the second comes from the horde's own group.
			Assert.Equal(new[] { classes[2], classes[0], classes[0] }, Spawned());

			// A level-120 player becomes the highest target, in a band where sleepersFeralLow
			// (from 70) is drawn; the feral class only has to be among the two new spawns at
			// indices 3 and 4.
			players.AddPlayer(new EntityPlayer { entityId = 3, Progression = { Level = 120 } });
			hordes.StartSpawning(AIWanderingHordeSpawner.SpawnType.Horde);
			hordes.spawners[0].Update(world, 1f);
			hordes.spawners[0].Update(world, 1f);
			Assert.Contains(classes[1], Spawned().GetRange(3, 2));
		}
		finally
		{
			restore();
			RebirthVariables.customEventsFrequency = "normal";
			GameStageDefinition.List.Remove("WanderingHorde");
			classes.ForEach(id => EntityClass.list.Remove(id));
			// Both gamestages and the herd flag are left set by the run, so they are reset for the
			// next test.
			RebirthVariables.biomeGameStage = RebirthVariables.wanderingHordeGameStage = 0;
			RebirthVariables.isHerd = false;
		}
	}
}
