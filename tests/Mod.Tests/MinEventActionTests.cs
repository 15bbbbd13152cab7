/*
 * Each test feeds a buff action its XML attributes through Fire, which parses them, checks
 * CanExecute and then executes, as the host does. The test then inspects the entities, static
 * managers or windows the action should have changed. Fire also requires every given attribute to
 * be accepted and an unknown one to be refused. An action object keeps its parsed attributes, so
 * some tests fire the same instance again with no attributes to rerun it. Tests that touch static
 * state such as weather, game prefs, scenario settings or progression tables restore it in finally
 * blocks.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class MinEventActionTests
{
	/// <summary>Hands the action its XML attributes (name, value, ...) as the host does when it loads buffs.xml, then fires it.</summary>
	static void Fire(MinEventActionBase action, MinEventParams _params, params string[] attributes)
	{
		// Attributes come as name, value pairs, so the index steps by two; an odd count would read
		// past the end of the array.
		for (int i = 0; i < attributes.Length; i += 2)
		{
			Assert.True(action.ParseXmlAttribute(new XAttribute(attributes[i], attributes[i + 1])));
		}
		// Each action must also return false for a name it does not know.
		Assert.False(action.ParseXmlAttribute(new XAttribute("unknownAttribute", "1")));
		// Execute runs only when CanExecute allows it for onSelfBuffStart, so a test whose target
		// fails those checks sees no change.
		if (action.CanExecute(MinEventTypes.onSelfBuffStart, _params))
		{
			action.Execute(_params);
		}
	}

	/// <summary>
	/// Event parameters with the entity as Self and its own position as the event position.
	/// </summary>
	static MinEventParams On(EntityAlive self) => new MinEventParams { Self = self, Position = self.position };

	[Fact]
	public void ClearMap_WipesThePlayersExploredMap()
	{
		var player = new EntityPlayerLocal { entityId = 7, ChunkObserver = new ChunkManager.ChunkObserver() };
		MapChunkDatabase map = player.ChunkObserver.mapDatabase;
		// One entry in each of the catalog, the tile database and the dirty set, so each emptied
		// collection below proves the wipe reached it.
		map.catalog[1L] = 0;
		map.database.Add(new ushort[4]);
		map.dirty.Add(1L);
		Fire(new MinEventActionClearMapRebirth(), On(player), "target", "self");
		Assert.Empty(map.catalog);
		Assert.Empty(map.database);
		Assert.Empty(map.dirty);

		// A target that is no player has no map: nothing happens.
		Fire(new MinEventActionClearMapRebirth(), On(new EntityZombie { entityId = 8 }), "target", "self");
	}

	[Fact]
	public void DismemberWindow_OpensAWindowExceptOnADedicatedServer()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		GUIWindowManager windows = LocalPlayerUI.GetUIForPlayer(player).windowManager;
		Fire(new MinEventActionDismemberWindow(), On(player), "target", "self", "action", "open");
		// Exactly one window is open after the player's own fire.
		Assert.Equal(new[] { "" }, windows.OpenWindows);
		// Fired on another player's entity, it opens nothing.
		Fire(new MinEventActionDismemberWindow(), On(new EntityPlayer { entityId = 8 }), "target", "self");

		// On a dedicated server the action must open nothing; the flag is set back in finally.
		GameManager.IsDedicatedServer = true;
		try
		{
			Fire(new MinEventActionDismemberWindow(), On(player), "target", "self");
		}
		finally
		{
			GameManager.IsDedicatedServer = false;
		}
		// Still one window: neither the other player's entity nor the dedicated-server fire added
		// one.
		Assert.Single(windows.OpenWindows);
	}

	[Fact]
	public void ChangeSize_ScalesEachTargetFromItsClassSize()
	{
		EntityClass.list.Add(501, new EntityClass { entityClassName = "zombieBig", SizeScale = 1.2f });
		EntityClass.list.Add(502, new EntityClass { entityClassName = "zombieSmall", SizeScale = 1f });
		var world = new World();
		var big = world.Spawn<EntityZombie>(1);
		// The small zombie is 3 blocks from the big one and the far one is 30, against a range of
		// 5 below.
		var small = world.Spawn<EntityZombie>(2, new Vector3(3f, 0f, 0f));
		var far = world.Spawn<EntityZombie>(3, new Vector3(30f, 0f, 0f));
		big.entityClass = 501;
		small.entityClass = 502;
		far.entityClass = 502;

		var action = new MinEventActionChangeSizeRebirth();
		// selfAOE with range 5 reaches big and small: 1.2 × 1.5 = 1.8 and 1 × 1.5 = 1.5, while
		// far, 30 away, keeps scale 1.
		Fire(action, On(big), "target", "selfAOE", "range", "5", "value", "1.5");
		// Firing the same instance again reuses the parsed attributes. Big staying at 1.8, not 1.8
		// × 1.5 = 2.7, shows the scale is taken from the class size each time.
		Fire(action, On(big));
		Assert.Equal(1.8f, big.scale.x, 4);
		Assert.Equal(1.5f, small.scale.x, 4);
		Assert.Equal(1f, far.scale.x);
	}

	[Fact]
	public void IncreasePerk_RaisesOneLevelUpToTheMaximum()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		// The perk starts at level 1 with a maximum of 2, so one raise reaches the cap.
		var perk = new ProgressionValue("perkMiner", 1) { ProgressionClass = new ProgressionClass { Name = "perkMiner", MaxLevel = 2 } };
		player.Progression.ProgressionValues["perkMiner"] = perk;

		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkMiner");
		Assert.Equal(2, perk.Level);
		Assert.True(player.Progression.bProgressionStatsChanged);
		Assert.True(player.bPlayerStatsChanged);

		// Clears the flag so the next fire, at the maximum, can be seen to leave it false.
		player.bPlayerStatsChanged = false;
		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkMiner");
		Assert.Equal(2, perk.Level);
		Assert.False(player.bPlayerStatsChanged);

		// An unknown perk is ignored.
		Fire(new MinEventActionIncreasePerkRebirth(), On(player), "target", "self", "perkName", "perkNone");
	}

	[Fact]
	public void GiveQuest_AddsTheQuestOnceWhileInProgress()
	{
		QuestClass.s_Quests["quest_Tier1Clear"] = new QuestClass { ID = "quest_Tier1Clear" };
		Localization.texts["questunavailable"] = "Quest unavailable";
		var player = new EntityPlayerLocal { entityId = 7 };

		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_Tier1Clear");
		Assert.Single(player.QuestJournal.quests);
		Assert.Equal(Quest.QuestState.InProgress, player.QuestJournal.quests[0].CurrentState);

		// The same ID in capitals adds no second quest, and the last tooltip shown is the
		// localized unavailable text.
		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "QUEST_TIER1CLEAR");
		Assert.Single(player.QuestJournal.quests);
		Assert.Equal("Quest unavailable", GameManager.TooltipsShown[GameManager.TooltipsShown.Count - 1].text);

		// Once done, it can be given again; an unknown quest gives nothing.
		player.QuestJournal.quests[0].CurrentState = Quest.QuestState.Completed;
		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_Tier1Clear");
		Fire(new MinEventActionGiveQuestRebirth(), On(player), "target", "self", "ID", "quest_None");
		Assert.Equal(2, player.QuestJournal.quests.Count);
	}

	[Fact]
	public void ChangeWeather_ForcesOnlyTheSettingsGiven()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		try
		{
			// Fog 0.1,0.2,0.3 sets green to 0.2 and rain 0.5 is forced as given; clouds 2 ends at
			// 1, and wind, not given, stays at -1.
			Fire(new MinEventActionChangeWeatherRebirth(), On(player), "target", "self", "fogColor", "0.1,0.2,0.3", "rain", "0.5", "clouds", "2");
			Assert.Equal(0.2f, SkyManager.fogDebugColor.Value.g);
			Assert.Equal(0.5f, WeatherManager.forceRain);
			Assert.Equal(1f, WeatherManager.forceClouds);
			Assert.Equal(-1f, WeatherManager.forceWind);

			// clear resets the fog colour to grey and windForce 250 ends at 200; rain keeps the
			// 0.5 from the first fire, since this one does not name it.
			Fire(new MinEventActionChangeWeatherRebirth(), On(player), "target", "self", "fogColor", "clear", "windForce", "250");
			Assert.Equal(Color.grey, SkyManager.fogDebugColor.Value);
			Assert.Equal(200f, WeatherManager.forceWind);
			Assert.Equal(0.5f, WeatherManager.forceRain);
		}
		finally
		{
			SkyManager.fogDebugColor = null;
			// Puts fog and the forced values back to null and -1, as they were when wind read -1
			// above.
			WeatherManager.forceWind = WeatherManager.forceRain = WeatherManager.forceClouds = -1f;
		}
	}

	[Fact]
	public void ChangeModelLayer_TogglesThePlayerOrTheZombiesAround()
	{
		var world = new World();
		var player = world.Spawn<EntityPlayerLocal>(7, new Vector3(100f, 50f, 100f));
		var near = world.Spawn<EntityZombieSDX>(1, new Vector3(120f, 40f, 90f));
		var near2 = world.Spawn<EntityZombieSDX>(2, new Vector3(140f, 70f, 100f));
		var far = world.Spawn<EntityZombieSDX>(3, new Vector3(160f, 50f, 100f));
		// Distances from the player: near about 24.5, near2 about 44.7, far 60; other is only 1
		// away but is a plain EntityZombie.
		var other = world.Spawn<EntityZombie>(4, new Vector3(100f, 50f, 101f));

		// Firing with option player twice toggles the player's layer to 2 and then to 24.
		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "player");
		Assert.Equal(2, player.modelLayer);
		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "player");
		Assert.Equal(24, player.modelLayer);

		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "zombies");
		// near and near2 switch to 2 while far, at 60, stays 0, so the reach lies between about
		// 44.7 and 60; the plain zombie is skipped.
		Assert.Equal(new[] { 2, 2, 0, 0 }, new[] { near.modelLayer, near2.modelLayer, far.modelLayer, other.modelLayer });
		Fire(new MinEventActionChangeModelLayer(), On(player), "target", "self", "option", "zombies");
		Assert.Equal(0, near.modelLayer);
		// The second zombies fire restores layer 0 and leaves the player's $SetModelLayerZombies
		// cvar at 0.
		Assert.Equal(0f, player.Buffs.GetCustomVar("$SetModelLayerZombies"));
	}

	[Fact]
	public void LoseInventory_EmptiesBagAndToolbeltAndGivesTheClassWeapon()
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		player.bag.AddItem(new ItemStack(new ItemValue(3), 4));
		player.inventory.AddItem(new ItemStack(new ItemValue(2), 1));
		player.inventory.AddItem(new ItemStack(new ItemValue(5), 2));
		// The active class cvar holds the Butcher entry from localClasses, which picks the weapon
		// buff checked below.
		player.Buffs.SetCustomVar("$ActiveClass_FR", RebirthVariables.localClasses["Butcher"]);

		Fire(new MinEventActionLoseInventoryRebirth(), On(player), "target", "self");
		Assert.All(player.bag.items, stack => Assert.Null(stack));
		Assert.All(player.inventory.items, stack => Assert.Null(stack));
		Assert.True(player.Buffs.HasBuff("ZalroDexGiveButcherWeapon"));
		Assert.Equal(new[] { "PermadeathRebirth" }, LocalPlayerUI.GetUIForPlayer(player).windowManager.OpenWindows);

		// Without a class there is no weapon, but the window still opens.
		var classless = new EntityPlayerLocal { entityId = 8 };
		Fire(new MinEventActionLoseInventoryRebirth(), On(classless), "target", "self");
		Assert.Empty(classless.Buffs.ActiveBuffs);
		Assert.Equal(new[] { "PermadeathRebirth" }, LocalPlayerUI.GetUIForPlayer(classless).windowManager.OpenWindows);
	}

	[Fact]
	public void GetServerVariables_ClientGetsTheServersDayLength()
	{
		TestWorld.Start();
		// The server's day length pref is 14; the old static value is saved and restored.
		GamePrefs.Values[EnumGamePrefs.DayLightLength] = 14;
		int dayLength = RebirthVariables.DayLightLength;
		try
		{
			var player = new EntityPlayerLocal { entityId = 7 };
			Fire(new MinEventActionGetServerVariablesRebirth(), On(player), "target", "self");
			// As server the action sends nothing.
			Assert.Empty(ConnectionManager.Instance.Sent);

			ConnectionManager.Instance.isServer = false;
			Fire(new MinEventActionGetServerVariablesRebirth(), On(player), "target", "self");
			// As client, one package goes to the server and one comes back, after which the static
			// holds the server's 14.
			Assert.Equal(new[] { true, false }, ConnectionManager.Instance.Sent.ConvertAll(sent => sent.toServer));
			Assert.Equal(14, RebirthVariables.DayLightLength);
		}
		finally
		{
			GamePrefs.Values.Remove(EnumGamePrefs.DayLightLength);
			RebirthVariables.DayLightLength = dayLength;
		}
	}

	[Fact]
	public void DespawnEntity_RemovesTurretsAndAsksTheServerForOthers()
	{
		World world = TestWorld.Start();
		var turret = world.Spawn<EntityTurret>(30);
		var npc = world.Spawn<EntityNPC>(31);
		var npc2 = world.Spawn<EntityNPC>(32);

		Fire(new MinEventActionDespawnEntity(), On(turret), "target", "self");
		Assert.Null(world.GetEntity(30));
		// A turret is removed locally and its $FR_Turret_Temp cvar is set to 2.
		Assert.Equal(2f, turret.Buffs.GetCustomVar("$FR_Turret_Temp"));

		Fire(new MinEventActionDespawnEntity(), On(npc), "target", "self");
		Assert.Null(world.GetEntity(31));
		// On the server an NPC is removed directly, with no package sent.
		Assert.Empty(ConnectionManager.Instance.Sent);

		// A client asks the server, which removes it.
		ConnectionManager.Instance.isServer = false;
		Fire(new MinEventActionDespawnEntity(), On(npc2), "target", "self");
		// The single package sent is a despawn request, and the NPC still ends up removed.
		Assert.IsType<NetPackageDespawnEntityRebirth>(Assert.Single(ConnectionManager.Instance.Sent).package);
		Assert.Null(world.GetEntity(32));
	}

	[Fact]
	public void FactionChange_SetsEachTargetsFactionAndDropsItsTargets()
	{
		var world = new World();
		// A fresh faction manager with one faction, bandits, whose ID 3 is what $faction is set to
		// below.
		FactionManager.Instance = new FactionManager();
		FactionManager.Instance.Factions.Add(new Faction { ID = 3, Name = "bandits" });
		var self = world.Spawn<EntityNPC>(1);
		var near = world.Spawn<EntityNPC>(2, new Vector3(2f, 0f, 0f));
		var enemy = world.Spawn<EntityZombie>(3, new Vector3(50f, 0f, 0f));
		self.attackTarget = enemy;
		near.SetRevengeTarget(enemy);

		// selfAOE range 4 takes self and near, 2 away, but not enemy at 50. Both get faction 3 and
		// lose their attack and revenge targets.
		Fire(new MinEventActionFactionChangeSDX(), On(self), "target", "selfAOE", "range", "4", "value", "bandits");
		Assert.Equal(new[] { 3f, 3f }, new[] { self.Buffs.GetCustomVar("$faction"), near.Buffs.GetCustomVar("$faction") });
		Assert.False(enemy.Buffs.HasCustomVar("$faction"));
		Assert.Null(self.attackTarget);
		Assert.Null(near.revengeEntity);

		// original sets self back to faction 0.
		Fire(new MinEventActionFactionChangeSDX(), On(self), "target", "self", "value", "original");
		Assert.Equal(0f, self.Buffs.GetCustomVar("$faction"));
		// An unknown faction leaves the entity in its own.
		Fire(new MinEventActionFactionChangeSDX(), On(near), "target", "self", "value", "nobody");
		Assert.Equal(0f, near.Buffs.GetCustomVar("$faction"));
	}

	[Fact]
	public void InitiateClasses_SpawnsTheStartAndSetsEveryClassToLevelOne()
	{
		World world = TestWorld.Start();
		// Declares zombieBoe as an entity class so the start spawns of that name resolve.
		EntityClass.list.Add(601, new EntityClass { entityClassName = "zombieBoe", classname = typeof(EntityZombie) });
		var player = world.Spawn<EntityPlayerLocal>(7);
		// Every class, expertise and choice perk starts at 0, so the fire must raise each one.
		foreach (string name in RebirthVariables.localClasses.Keys)
		{
			player.Progression.SetLevel("zalrodexatt" + name.ToLower(), 0);
		}
		foreach (string expertise in RebirthVariables.localExpertise.Keys)
		{
			player.Progression.SetLevel("ZalroDexPerk" + expertise, 0);
		}
		player.Progression.SetLevel("ZalroDexPerkChoiceIsMine", 0);
		player.Progression.SetLevel("zalrodexattachievements", 0);
		// Returns an action that restores the progression tables; it runs in finally with the
		// other restores.
		System.Action restore = TestWorld.KeepProgressTables();
		string biomeSpawn = RebirthVariables.customBiomeSpawn;
		try
		{
			// The purge scenario skips it all.
			RebirthVariables.customScenario = "purge";
			Fire(new MinEventActionInitiateClassesRebirth(), On(player), "target", "self");
			Assert.Equal(0, player.Progression.GetProgressionValue("zalrodexatthunter").Level);

			RebirthVariables.customScenario = "none";
			RebirthVariables.customBiomeSpawn = "random";
			Fire(new MinEventActionInitiateClassesRebirth(), On(player), "target", "self");
			foreach (string name in RebirthVariables.localClasses.Keys)
			{
				Assert.Equal(1, player.Progression.GetProgressionValue("zalrodexatt" + name.ToLower()).Level);
				Assert.Equal(1f, player.Buffs.GetCustomVar("$varZalroDex" + name + "PercUnit"));
			}
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkChoiceIsMine").Level);
			// Of the start's spawns only zombieBoe is a declared class: two of them, 30 blocks away.
			var spawned = world.Entities.list.FindAll(e => e is EntityZombie);
			Assert.Equal(2, spawned.Count);
			Assert.All(spawned, zombie => Assert.Equal(30f, Vector3.Distance(zombie.position, player.position), 3));
		}
		finally
		{
			RebirthVariables.customScenario = "none";
			RebirthVariables.customBiomeSpawn = biomeSpawn;
			restore();
			EntityClass.list.Remove(601);
		}
	}

	[Fact]
	public void InjectDNA_RaisesTheGeneticUpToItsMaximum()
	{
		TestWorld.Start();
		var player = new EntityPlayerLocal { entityId = 7 };
		player.Progression.SetLevel("attfortitude", 1);
		player.Progression.SetLevel("craftingStrength", 50);
		player.Progression.SetLevel("craftingDexterity", 100);
		System.Action restore = TestWorld.KeepProgressTables();
		string multiplier = RebirthVariables.customGeneticsXPMultiplier;
		try
		{
			// 150 reads as a 1.5 multiplier.
			RebirthVariables.customGeneticsXPMultiplier = "150";
			RebirthVariables.localConstants["$varZalroDexStrengthUnitPercIncrease_Cst"] = 2f;
			RebirthVariables.localConstants["$varZalroDexDexterityUnitPercIncrease_Cst"] = 20f;
			RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 4.5f;
			RebirthVariables.localVariables["$varZalroDexDexterityPercUnit"] = 10f;

			// From level 4 an injection gives a quarter of the increase, times 1.5.
			Fire(new MinEventActionInjectDNA(), On(player), "target", "self", "genetic", "Strength");
			// 2 × 0.25 × 1.5 = 0.75, added to 4.5, gives 5.25.
			Assert.Equal(5.25f, RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"], 4);
			// The fortitude perk moves from 1 to 5 with the same injection.
			Assert.Equal(5, player.Progression.GetProgressionValue("attfortitude").Level);

			// 10 + 3 is capped at the maximum level, 10.
			Fire(new MinEventActionInjectDNA(), On(player), "target", "self", "genetic", "Dexterity");
			Assert.Equal(10f, RebirthVariables.localVariables["$varZalroDexDexterityPercUnit"]);

			// A remote copy of the player does not inject again.
			player.isEntityRemote = true;
			Fire(new MinEventActionInjectDNA(), On(player), "target", "self", "genetic", "Strength");
			Assert.Equal(5.25f, RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"], 4);
		}
		finally
		{
			RebirthVariables.customGeneticsXPMultiplier = multiplier;
			restore();
		}
	}

	[Fact]
	public void InstantiateParticleEffect_ShowsAtTheEventOrTheNamedPart()
	{
		TestWorld.Start();
		var body = new GameObject("zombie");
		var zombie = body.AddComponent<EntityZombie>();
		zombie.entityId = 20;
		var head = new GameObject("Head").transform;
		head.position = new Vector3(1f, 2f, 3f);
		body.transform.children.Add(head);
		// The event position (5, 0, 5) differs from the head at (1, 2, 3), so each effect's
		// position shows which one it used.
		var hit = new MinEventParams { Self = zombie, Position = new Vector3(5f, 0f, 5f) };

		Fire(new MinEventActionInstantiateParticleEffectRebirth(), hit, "target", "self", "particleName", "p_blood", "soundName", "bloodsplat", "buffName", "buffBleed");
		// impactPosition names the Head child, so the effect is placed at the head and tied to
		// entity 20.
		Fire(new MinEventActionInstantiateParticleEffectRebirth(), hit, "target", "self", "particleName", "p_sparks", "impactPosition", "Head");
		var spawned = GameManager.Instance.ParticleEffectsSpawned;
		Assert.Equal(new[] { "p_blood", "p_sparks" }, spawned.ConvertAll(p => p.effect.debugName));
		Assert.Equal(new Vector3(5f, 0f, 5f), spawned[0].effect.pos);
		Assert.Equal("bloodsplat", spawned[0].effect.soundName);
		Assert.Equal(new Vector3(1f, 2f, 3f), spawned[1].effect.pos);
		Assert.Equal(20, spawned[1].entityId);

		// Without a particle nothing shows.
		Fire(new MinEventActionInstantiateParticleEffectRebirth(), hit, "target", "self", "soundName", "bloodsplat");
		Assert.Equal(2, spawned.Count);
	}

	[Fact]
	public void LogStats_LogsTheEntitysHealthBuffsAndCVars()
	{
		var npc = new EntityNPC { entityId = 33, entityName = "Bob", Health = 80 };
		npc.Buffs.AddBuff("buffHired");
		npc.Buffs.SetCustomVar("$Leader", 7f);
		// Only lines logged after this count are joined, so earlier tests' output cannot satisfy
		// the checks.
		int before = Log.Lines.Count;
		Fire(new MinEventActionLogStatsRebirth(), On(npc), "target", "self");
		string logged = string.Join("\n", Log.Lines.GetRange(before, Log.Lines.Count - before));
		Assert.Contains("Bob (33", logged);
		Assert.Contains("health: 80", logged);
		Assert.Contains("buffHired", logged);
		Assert.Contains("$Leader: 7", logged);
	}

	[Fact]
	public void CheckAttackTrigger_BuffsTheTargetOnASecondaryAfterAPrimary()
	{
		ItemClass sword = TestWorld.Item("attackTestSword");
		sword.Actions[0] = new ItemAction();
		sword.Actions[1] = new ItemAction();
		// Class durations are 5 and 3; the duration attribute below overrides them.
		BuffManager.AddBuff(new BuffClass("buffPowerAttack") { InitialDurationMax = 5f });
		BuffManager.AddBuff(new BuffClass("buffStagger") { InitialDurationMax = 3f });
		var player = new EntityPlayerLocal { entityId = 7 };
		player.inventory.items[0] = new ItemStack(new ItemValue(sword.Id), 1);
		ItemActionData primary = player.inventory.GetItemActionDataInSlot(0, 0);
		ItemActionData secondary = player.inventory.GetItemActionDataInSlot(0, 1);
		player.Buffs.SetCustomVar("$powerDuration", 8f);
		var action = new MinEventActionCheckAttackTrigger();

		primary.running = true;
		// The @ prefix makes the duration read from the $powerDuration cvar. With only the primary
		// running, no buff is given.
		Fire(action, On(player), "target", "self", "buff", "buffPowerAttack,buffMissing,buffStagger", "duration", "@$powerDuration");
		Assert.Empty(player.Buffs.ActiveBuffs);

		primary.running = false;
		secondary.running = true;
		// Same instance, no new attributes: with the secondary now running, the buffs are applied.
		Fire(action, On(player));
		// The unknown buff is left out; the duration comes from the cvar.
		Assert.Equal(new[] { "buffPowerAttack", "buffStagger" }, player.Buffs.ActiveBuffs.ConvertAll(b => b.BuffName));
		Assert.Equal(8f, player.Buffs.GetBuff("buffStagger").BuffDuration);

		// A dead target gets nothing.
		var dead = new EntityPlayerLocal { entityId = 8, Health = 0 };
		dead.inventory.items[0] = new ItemStack(new ItemValue(sword.Id), 1);
		// The dead player holds the same sword with the secondary running and the index cvar set,
		// so only its zero health sets it apart.
		dead.Buffs.SetCustomVar("$attackIndex_FR", 1f);
		dead.inventory.GetItemActionDataInSlot(0, 1).running = true;
		Fire(action, On(dead));
		Assert.Empty(dead.Buffs.ActiveBuffs);
	}
}
