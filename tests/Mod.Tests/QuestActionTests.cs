using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestActionTests
{
	/// <summary>Loads the action as the quest loader does (its attributes as properties), then gives the player's quest a clone of it.</summary>
	static BaseQuestAction Load(string id)
	{
		var properties = new DynamicProperties();
		properties.SetValue("id", id);
		properties.SetValue("phase", "1");
		var action = new QuestActionSpawnRebirth();
		action.ParseProperties(properties);
		BaseQuestAction copy = action.Clone();
		copy.SetupAction();
		return copy;
	}

	static void Declare(int id, string name) => EntityClass.list.Add(id, new EntityClass { entityClassName = name, classname = typeof(EntityZombie) });

	[Fact]
	public void SpawnAction_SpawnsTheWaveOfItsIDAroundTheOwner()
	{
		World world = TestWorld.Start();
		Declare(701, "ZalroDexKamikazeTier1Quest");
		Declare(702, "zombieWightRadiated");
		Declare(703, "ZalroDexKamikazeTier3");
		var player = world.Spawn<EntityPlayerLocal>(7);
		player.position = new Vector3(100f, 40f, 100f);
		var quest = new Quest("quest_test");
		player.QuestJournal.AddQuest(quest);
		List<EntityZombie> Spawned() => world.Entities.list.FindAll(e => e is EntityZombie).ConvertAll(e => (EntityZombie)e);
		try
		{
			// Nine calls of two kamikazes, from 34 blocks away down to 18.
			BaseQuestAction kamikaze = Load("spawn_ZalroDex_Kamikaze");
			Assert.Equal(1, kamikaze.Phase);
			kamikaze.PerformAction(quest);
			List<EntityZombie> wave = Spawned();
			Assert.Equal(18, wave.Count);
			var distances = new SortedSet<int>(wave.ConvertAll(e => Mathf.RoundToInt(Vector3.Distance(e.position, player.position))));
			Assert.Equal(new[] { 18, 20, 22, 24, 26, 28, 30, 32, 34 }, distances);
			wave.ForEach(e => world.RemoveEntity(e.entityId, EnumRemoveEntityReason.Despawned));

			// The boss comes first, with its loot, buff and size; then the kamikazes, each with its decay
			// buff. The wave's other classes are not declared here, so they spawn nothing.
			Load("spawn_QuestAmmoMachine").PerformAction(quest);
			wave = Spawned();
			EntityZombie boss = wave.Find(e => e.entityClass == 702);
			Assert.Equal(1f, boss.Buffs.GetCustomVar("$varZalroDexBoss"));
			Assert.Equal("ZalroDexEventLootContainerAmmoMachine", boss.lootListOnDeath);
			Assert.True(boss.Buffs.HasBuff("ZalroDexBossBuffTier1B"));
			Assert.Equal(1.2f, boss.scale.x);
			List<EntityZombie> minions = wave.FindAll(e => e.entityClass == 703);
			Assert.Equal(new[] { "ZalroDexKamikazeDecayTier3", "ZalroDexKamikazeDecayTier4", "ZalroDexKamikazeDecayTier4", "ZalroDexKamikazeDecayTier5" }, minions.ConvertAll(e => e.Buffs.ActiveBuffs[0].BuffName));
			Assert.All(minions, e => Assert.False(e.Buffs.HasCustomVar("$varZalroDexBoss")));
			int count = world.Entities.Count;

			// An unknown wave spawns nothing, and nothing spawns while playtesting.
			Load("spawn_None").PerformAction(quest);
			GameUtils.playtesting = true;
			Load("spawn_ZalroDex_Kamikaze").PerformAction(quest);
			Assert.Equal(count, world.Entities.Count);
		}
		finally
		{
			GameUtils.playtesting = false;
			EntityClass.list.Remove(701);
			EntityClass.list.Remove(702);
			EntityClass.list.Remove(703);
		}
	}
}
