/*
 * Drives the mod's player patches through the game's own entry points: PlayerMoveController
 * respawns and per-frame input, progression level ups, teleport, game stage, damage, kill
 * experience and the local player's live update. The tests share static state such as Time,
 * GameStats, RebirthVariables, EntityClass.list and RebirthManager, so each sets what it needs and
 * puts changed options back in finally blocks, and Dispose resets the clock. Small helpers build a
 * started player, push one frame of input, collect a player's tooltips and place POIs or entity
 * classes. The tests rely on running one at a time, as the assembly setting in ModStart requires.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerPatchTests : System.IDisposable
{
	/// <summary>The clock these tests move goes back to the start for the tests after them.</summary>
	public void Dispose() => Time.time = 0f;

	/// <summary>A world with a local player standing at the position and its move controller.</summary>
	static PlayerMoveController StartPlayer(Vector3 _position)
	{
		World world = TestWorld.Start();
		// A fresh event manager and cleared stats, so events and stats from earlier tests don't
		// leak in.
		GameEventManager.Current = new GameEventManager();
		GameStats.Values.Clear();
		// Each simulated frame advances 0.05 s; respawn delays are counted against this step.
		Time.deltaTime = 0.05f;
		Time.time = 10f;
		GameStats.Set(EnumGameStats.GameState, 1);
		var player = world.Spawn<EntityPlayerLocal>(1).WithModel();
		player.emodel = new EModelBase();
		player.position = _position;
		// The camera sits at eye height, 1.6 above the feet, for tests that look along the view.
		player.cameraTransform.position = _position + new Vector3(0f, 1.6f, 0f);
		return new PlayerMoveController(player, GameManager.Instance);
	}

	[Fact]
	public void Respawn_TeleportWaitsItsDelay_LiftsTheVehicleToTheSurface()
	{
		PlayerMoveController controller = StartPlayer(new Vector3(10f, 50f, 10f));
		EntityPlayerLocal player = controller.entityPlayerLocal;
		World world = player.world;
		// Solid ground at y 4, so the surface to land on is y 5.
		world.blocks[new Vector3i(10, 4, 10)] = new BlockValue(1);
		var vehicle = world.Spawn<EntityVehicle>(2);
		vehicle.position = new Vector3(10.5f, 50f, 10.5f);
		player.AttachedToEntity = vehicle;
		// Teleport with a 0.06 s delay: with 0.05 s frames the first update, at 0.05 s, falls
		// short and the second, at 0.10 s, passes it.
		controller.Respawn(RespawnType.Teleport, 0.06f);

		controller.updateRespawn();
		Assert.False(player.Spawned);

		controller.updateRespawn();
		Assert.True(player.Spawned);
		// The vehicle keeps its x and z and is put at 7.05 above the ground block; the spawn
		// record gives block (10, 5, 10) and id 1, and the spawn is sent as a package.
		Assert.Equal(new Vector3(10.5f, 7.05f, 10.5f), vehicle.position);
		Assert.Equal((RespawnType.Teleport, new Vector3i(10, 5, 10), 1), GameManager.Instance.PlayersSpawned[0]);
		Assert.Contains(ConnectionManager.Instance.Sent, s => s.package is NetPackagePlayerSpawnedInWorld);

		// Once spawned, Cancel ends a running unstuck routine.
		controller.unstuckCoState = ERoutineState.Active;
		// Cancel is pressed through the input action, as a player would press it.
		controller.playerInput.GUIActions.Cancel.UpdateWithValue(1f);
		controller.updateRespawn();
		Assert.Equal(ERoutineState.Success, controller.unstuckCoState);
	}

	[Fact]
	public void Respawn_AfterDeath_WindowFirst_ThenAboveTheBody_FailsQuestsAndRunsTheRespawnEvent()
	{
		PlayerMoveController controller = StartPlayer(new Vector3(3f, 60f, 3f));
		EntityPlayerLocal player = controller.entityPlayerLocal;
		// Ground block at y 9 under the body; its top is 10, so the player comes back at 10 +
		// 0.05.
		player.world.blocks[new Vector3i(3, 9, 3)] = new BlockValue(1);
		player.SpawnPoints.Add(new Vector3i(40, 5, 40));
		player.QuestJournal.AddQuest(new Quest("quest_clear"));
		player.Health = 0;
		player.bDead = true;
		GameStats.Set(EnumGameStats.PlayerRespawnType, 1);
		GameEventManager.Current.GameEventSequences.Add("game_on_respawn_default");
		controller.Respawn(RespawnType.Died);

		// Two updates are needed before the spawn selection window shows, and while it is open the
		// player stays unspawned.
		controller.updateRespawn();
		controller.updateRespawn();
		Assert.True(XUiC_SpawnSelectionWindow.IsOpenInUI(controller.playerUI));
		Assert.False(player.Spawned);

		XUiC_SpawnSelectionWindow.Close(controller.playerUI);
		// Only after the window closes does the next update spawn the player.
		controller.updateRespawn();
		Assert.True(player.Spawned);
		// Back above the body rather than at the stored spawn point, which is cleared; full
		// health, alive, the quest failed, one respawn from death counted, the respawn event
		// handled and the respawn flag cleared.
		Assert.Equal(new Vector3(3f, 10.05f, 3f), player.position);
		Assert.Empty(player.SpawnPoints);
		Assert.Equal(100, player.Health);
		Assert.False(player.bDead);
		Assert.Equal(Quest.QuestState.Failed, player.QuestJournal.quests[0].CurrentState);
		Assert.Equal(1, player.Progression.respawnsFromDeath);
		Assert.Equal("game_on_respawn_default", GameEventManager.Current.Handled[0].name);
		Assert.False(controller.bLastRespawnActive);
	}

	[Fact]
	public void Respawn_NewGameInThePurge_FreshCharacterKeepsTheIntroLock_ReturningOneGetsControl()
	{
		PlayerMoveController controller = StartPlayer(new Vector3(0f, 20f, 0f));
		EntityPlayerLocal player = controller.entityPlayerLocal;
		// One quest shared by another player, owner 7, and the intro quest; the purge scenario is
		// what this new game path depends on.
		player.QuestJournal.quests.Add(new Quest("quest_shared") { SharedOwnerID = 7 });
		player.QuestJournal.quests.Add(new Quest("quest_intro"));
		GameEventManager.Current.GameEventSequences.Add("game_first_spawn");
		RebirthVariables.customScenario = "purge";
		try
		{
			// The same order as after death: update, close the spawn window, update.
			controller.Respawn(RespawnType.NewGame);
			controller.updateRespawn();
			XUiC_SpawnSelectionWindow.Close(controller.playerUI);
			controller.updateRespawn();

			Assert.True(player.Spawned);
			// Only the intro quest remains, still in progress, and the first spawn event runs; a
			// character without $spawnedIn keeps camera, control and HUD off while the intro
			// plays.
			Assert.Equal(new[] { "quest_intro" }, player.QuestJournal.quests.ConvertAll(q => q.ID));
			Assert.Equal(Quest.QuestState.InProgress, player.QuestJournal.quests[0].CurrentState);
			Assert.Equal("game_first_spawn", GameEventManager.Current.Handled[0].name);
			Assert.False(player.cameraEnabled);
			Assert.False(player.isControllable);
			Assert.True(player.bIntroAnimActive);
			Assert.True(controller.windowManager.hudDisabled);

			// Marks the character as having spawned before; the same new game respawn then gives
			// back camera, control and HUD and refreshes the held item once.
			player.Buffs.SetCustomVar("$spawnedIn", 1f);
			controller.Respawn(RespawnType.NewGame);
			controller.updateRespawn();
			XUiC_SpawnSelectionWindow.Close(controller.playerUI);
			controller.updateRespawn();

			Assert.True(player.cameraEnabled);
			Assert.True(player.isControllable);
			Assert.False(player.bIntroAnimActive);
			Assert.False(controller.windowManager.hudDisabled);
			Assert.Equal(1, player.inventory.holdingItemUpdates);
		}
		finally
		{
			// The scenario is a shared static, so it is put back even when an assert fails.
			RebirthVariables.customScenario = "none";
		}
	}

	/// <summary>One frame of input: each action gets its value (the rest are let go), then the controller's update runs.</summary>
	static void Frame(PlayerMoveController _controller, params (InControl.PlayerAction action, float value)[] _pressed)
	{
		// Every action the tests use is updated each frame, so an action not passed in reads as
		// released.
		foreach (InControl.PlayerAction action in new[] { _controller.playerInput.Run, _controller.playerInput.MoveForward, _controller.playerInput.Activate, _controller.playerInput.Map, _controller.playerInput.InventoryActions[2] })
		{
			// Array.Find returns a default tuple when the action isn't listed, so its value is 0.
			action.UpdateWithValue(System.Array.Find(_pressed, p => p.action == action).value);
		}
		_controller.Update();
	}

	[Fact]
	public void Update_RunTapTogglesOnlyWithTheRunToggleOption_UntilForwardIsLetGo()
	{
		PlayerMoveController controller = StartPlayer(Vector3.zero);
		PlayerActionsLocal input = controller.playerInput;
		MovementInput movement = controller.entityPlayerLocal.movementInput;
		RebirthVariables.customRunToggle = false;
		try
		{
			// Tap run while moving forward, then hold forward alone: without the option the run
			// ends with the tap.
			Frame(controller, (input.Run, 1f), (input.MoveForward, 1f));
			Frame(controller, (input.MoveForward, 1f));
			Assert.False(movement.running);

			RebirthVariables.customRunToggle = true;
			// With the option on, the same tap keeps the player running through frames of forward
			// alone.
			Frame(controller, (input.Run, 1f), (input.MoveForward, 1f));
			Frame(controller, (input.MoveForward, 1f));
			Frame(controller, (input.MoveForward, 1f));
			Assert.True(movement.running);
			// A frame with nothing held lets go of forward, which ends the toggled run.
			Frame(controller);
			Assert.False(movement.running);
		}
		finally
		{
			RebirthVariables.customRunToggle = false;
		}
	}

	[Fact]
	public void Update_ShiftWithASlotKeyTakesTheSecondRowOnlyWithTheOption_WindowKeysToggle()
	{
		PlayerMoveController controller = StartPlayer(Vector3.zero);
		PlayerActionsLocal input = controller.playerInput;
		Inventory inventory = controller.entityPlayerLocal.inventory;
		// 21 slots, so a second-row slot past index 10 exists.
		inventory.items = new ItemStack[21];
		RebirthVariables.customShiftToolbelt = false;
		// Left shift stays held through the whole block.
		Input.keysDown.Add(KeyCode.LeftShift);
		try
		{
			// Without the option the slot key picks slot 2 even with shift held.
			Frame(controller, (input.InventoryActions[2], 1f));
			Assert.Equal(2, inventory.holdingItemIdx);

			RebirthVariables.customShiftToolbelt = true;
			// The idle frame releases the slot key so the next press counts again; with the
			// option, shift moves the pick to the second row, 2 + 10 = 12.
			Frame(controller);
			Frame(controller, (input.InventoryActions[2], 1f));
			Assert.Equal(12, inventory.holdingItemIdx);
		}
		finally
		{
			RebirthVariables.customShiftToolbelt = false;
			Input.keysDown.Clear();
		}

		// The map key opens the map window; after a frame with it released, pressing it again
		// closes it.
		Frame(controller, (input.Map, 1f));
		Assert.True(controller.windowManager.IsWindowOpen("map"));
		Frame(controller);
		Frame(controller, (input.Map, 1f));
		Assert.False(controller.windowManager.IsWindowOpen("map"));
	}

	[Fact]
	public void Update_LookingAtNpcs_TalkPromptUnlessHostile_ChickenCaughtWithBareHandsOnly()
	{
		PlayerMoveController controller = StartPlayer(Vector3.zero);
		EntityPlayerLocal player = controller.entityPlayerLocal;
		World world = player.world;
		// In the prompt template {0} takes the activate action tags and {1} the NPC's name.
		Localization.texts["npcTooltipTalk"] = "{0} Talk to {1}";
		var npc = world.Spawn<EntityAliveV2>(2).WithModel();
		npc.position = new Vector3(0f, 0f, 2f);
		npc.SetEntityName("Jen");
		npc.lootContainer = new TileEntityLootContainer(null) { entityId = 2 };

		// The NPC stands 2 units straight ahead with a loot container of its own id, and the
		// player looking at it gets the talk prompt.
		Frame(controller);
		Assert.Equal("[action:Activate][action:Permanent Activate] Talk to Jen", XUiC_InteractionPrompt.GetText(controller.playerUI));

		// With faction 3 the NPC counts as hostile and the prompt goes empty.
		npc.factionId = 3;
		Frame(controller);
		Assert.Equal("", XUiC_InteractionPrompt.GetText(controller.playerUI));

		// A chicken right ahead: the radial opens with bare hands; with something in hand it is denied.
		world.RemoveEntity(2, EnumRemoveEntityReason.Despawned);
		var chicken = world.Spawn<EntityAnimalChickenRebirth>(3).WithModel();
		chicken.position = new Vector3(0f, 0f, 1.5f);
		// Activate at a chicken 1.5 ahead with empty hands opens the radial for it.
		Frame(controller, (controller.playerInput.Activate, 1f));
		Assert.Equal(new object[] { chicken }, controller.playerUI.xui.RadialWindow.Shown);

		player.inventory.items[0] = new ItemStack(new ItemValue(TestWorld.Item("gunPistol").Id), 1);
		// The idle frame releases Activate; pressing again while holding a pistol adds nothing to
		// the radial and shows the bare hands tooltip.
		Frame(controller);
		Frame(controller, (controller.playerInput.Activate, 1f));
		Assert.Single(controller.playerUI.xui.RadialWindow.Shown);
		Assert.Contains(GameManager.TooltipsShown, t => t.player == player && t.text == "ttBareHands");
	}

	static List<string> Messages(EntityPlayerLocal _player)
	{
		// Runs queued coroutines first, since some tooltips come from them, then returns only this
		// player's tooltip texts in order.
		GameManager.Instance.RunCoroutines();
		return GameManager.TooltipsShown.FindAll(t => t.player == _player).ConvertAll(t => t.text);
	}

	[Fact]
	public void LevelExp_RaisesAscensionAndRebirthRanksOnly()
	{
		TestWorld.Start();
		RebirthVariables.customAscension = RebirthVariables.customRebirth = true;
		// Keeps the progression tables so finally can put them back after this test changes them.
		System.Action restore = TestWorld.KeepProgressTables();
		for (int i = 1; i <= 10; i++)
		{
			// Ten bands each: ascension thresholds 5, 10, ... 50 and rebirth thresholds 3, 6, ...
			// 30.
			RebirthVariables.localConstants[$"$varZalroDexAscension{i:00}_Cst"] = i * 5;
			RebirthVariables.localConstants[$"$varZalroDexRebirth{i:00}_Cst"] = i * 3;
		}
		try
		{
			var player = new EntityPlayerLocal();
			player.Progression.SetLevel("ZalroDexAscension", 0);
			player.Progression.SetLevel("ZalroDexRebirth", 0);
			// Level 1 + 11 levels: 12 is in ascension band 2 (10 to 15) and rebirth band 4 (12 to 15).
			player.Progression.AddLevelExp(11000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(12, player.Progression.Level);
			Assert.Equal(2, player.Progression.GetProgressionValue("ZalroDexAscension").Level);
			Assert.Equal(4, player.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			// Both changed-stats flags are set, and each rank that rose shows one tooltip.
			Assert.True(player.Progression.bProgressionStatsChanged && player.bPlayerStatsChanged);
			Assert.Equal(new[] { "miseryPlayerLevel", "miseryRebirth" }, Messages(player));

			// A rank above the band is kept, and the same band says nothing again.
			player.Progression.GetProgressionValue("ZalroDexAscension").Level = 5;
			player.Progression.AddLevelExp(1000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(5, player.Progression.GetProgressionValue("ZalroDexAscension").Level);
			Assert.Equal(4, player.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			Assert.Equal(2, Messages(player).Count);

			// Without the ascension progression neither rank moves.
			var newcomer = new EntityPlayerLocal();
			newcomer.Progression.SetLevel("ZalroDexRebirth", 0);
			// This much experience would reach far into the rebirth bands, yet without the
			// ascension progression the rebirth rank stays 0 and nothing is shown.
			newcomer.Progression.AddLevelExp(20000, "_xpFromKill", Progression.XPTypes.Kill, true, true);
			Assert.Equal(0, newcomer.Progression.GetProgressionValue("ZalroDexRebirth").Level);
			Assert.Empty(Messages(newcomer));
		}
		finally
		{
			restore();
		}
	}

	[Fact]
	public void Teleport_PutsTheDelayBuffOnThePlayer()
	{
		var player = TestWorld.Start().Spawn<EntityPlayer>(1);
		// Teleporting moves the player and adds the delay buff.
		player.Teleport(new Vector3(5f, 10f, 5f), 90f);
		Assert.True(player.Buffs.HasBuff("ZalroDexDelay-5"));
		Assert.Equal(new Vector3(5f, 10f, 5f), player.position);
	}

	/// <summary>The world clock at that hour of the day, with the blood moon on day 1.</summary>
	static void SetHour(World _world, int _day, int _hour)
	{
		// The blood moon falls on day 1; the clock runs 24000 per day and 1000 per hour, so day 1
		// hour 23 is 23000.
		GameStats.Set(EnumGameStats.BloodMoonDay, 1);
		_world.worldTime = (ulong)((_day - 1) * 24000 + _hour * 1000);
	}

	[Fact]
	public void GameStage_LevelLessTheDecrease_QuestAndBiomeShareOnlyOutsideHordeNight()
	{
		World world = TestWorld.Start();
		GameStats.Values.Clear();
		GameStats.Set(EnumGameStats.GameStageAdd, 1f);
		SetHour(world, 1, 12);
		var player = world.Spawn<EntityPlayer>(1);
		player.Progression.Level = 10;
		// $GamestageDecrease takes a quarter off the level.
		player.Buffs.SetCustomVar("$GamestageDecrease", 0.25f);
		QuestClass.s_Quests["testQuestStage"] = new QuestClass { ID = "testQuestStage", GameStageMod = 0.5f, GameStageBonus = 3f };
		player.QuestJournal.ActiveQuest = new Quest("testQuestStage");
		// The biome entry at x 0, z 0, where the player stands, adds its share to the quest's.
		world.ChunkCache.ChunkProvider.GetBiomeProvider().biomes[(0, 0)] = new BiomeDefinition { GameStageMod = 0.25f, GameStageBonus = 2f };
		try
		{
			// 10 less a quarter is 7.5; with the quest and biome 7.5 * 1.75 + 5 = 18.125.
			Assert.Equal(18, player.gameStage);
			// The stage without quest and biome shares is 7.5 rounded down.
			Assert.Equal(7, player.unModifiedGameStage);

			player.QuestJournal.ActiveQuest = null;
			// Without the quest and away from that biome entry, only the decreased level is left.
			player.position = new Vector3(40f, 0f, 40f);
			Assert.Equal(7, player.gameStage);

			player.QuestJournal.ActiveQuest = new Quest("testQuestStage");
			// At hour 23 of the blood moon day the quest and biome shares are left out again.
			SetHour(world, 1, 23);
			Assert.Equal(7, player.gameStage);
		}
		finally
		{
			QuestClass.s_Quests.Remove("testQuestStage");
		}
	}

	[Fact]
	public void DamageEntity_NpcsHurtOnlyWhenHostile_MountShieldsTheRider_ExplosionsAndRepeatsIgnored_KillerRecorded()
	{
		World world = TestWorld.Start();
		// A fixed tick count, so both repeated hits below fall on the same tick.
		GameTimer.Instance.ticks = 1000;
		var player = world.Spawn<EntityPlayer>(1);
		var npc = world.Spawn<EntityAliveV2>(2);
		DamageSource Hit(int _entityId) => new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, _entityId);

		// NPC 2 is not hostile yet, so its hit does no damage.
		Assert.Equal(0, player.DamageEntity(Hit(2), 10, false, 1f));
		npc.factionId = 3;
		// With faction 3 the same hit deals 10, and the damage goes out as a package.
		Assert.Equal(10, player.DamageEntity(Hit(2), 10, false, 1f));
		Assert.Equal(90, player.Health);
		Assert.Contains(ConnectionManager.Instance.Sent, s => s.package is NetPackageDamageEntity);
		// A source carrying the explosion aura item deals nothing.
		Assert.Equal(0, player.DamageEntity(new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.None, 2) { ItemClass = TestWorld.Item("auraExplosion") }, 10, false, 1f));

		// A repeated hit of the same source within 30 ticks does nothing.
		Assert.Equal(5, player.DamageEntity(new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 2) { ignoreConsecutiveDamages = true }, 5, false, 1f));
		Assert.Equal(-1, player.DamageEntity(new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 2) { ignoreConsecutiveDamages = true }, 5, false, 1f));

		// Mounted, the mount takes the hit tenfold and a hostile NPC's ranged weapon sounds on metal.
		ItemClass gun = TestWorld.Item("testGunRanged");
		gun.ItemTags = FastTags<TagGroup.Global>.Parse("ranged");
		npc.inventory.items[0] = new ItemStack(new ItemValue(gun.Id), 1);
		var mount = world.Spawn<EntityAlive>(3);
		player.AttachedToEntity = mount;
		// Five damage while mounted: the mount loses 50, the player stays at 85, and the NPC's
		// ranged gun plays the metal hit sound.
		player.DamageEntity(Hit(2), 5, false, 1f);
		Assert.Equal(50, mount.Health);
		Assert.Equal(85, player.Health);
		Assert.Equal(new[] { "bullethitmetal" }, Audio.Manager.Played);
		player.AttachedToEntity = null;

		var zombie = world.Spawn<EntityZombie>(4);
		zombie.EntityTags = FastTags<TagGroup.Global>.Parse("radiated");
		// A radiated zombie's lethal hit records 3 in $ZombieKilledMe.
		player.DamageEntity(Hit(4), 100, false, 1f);
		Assert.Equal(3f, player.Buffs.GetCustomVar("$ZombieKilledMe"));
	}

	[Fact]
	public void AddKillXP_SharedWithTheParty_MoreOnHordeNight_ClientGetsItByPackage()
	{
		World world = TestWorld.Start();
		GameStats.Values.Clear();
		SetHour(world, 1, 12);
		// Experience value 100; the class exists for this test only and is removed in finally.
		EntityClass.list[9301] = new EntityClass { entityClassName = "testZombieXP", ExperienceValue = 100 };
		try
		{
			var player = world.Spawn<EntityPlayer>(1);
			var zombie = world.Spawn<EntityZombie>(2);
			zombie.entityClass = 9301;
			// A party of two shares the kill: 100 / 2 = 50 each, and the shared kill is logged as
			// zombie 2 by player 1.
			player.Party = new Party { MemberList = { player, new EntityPlayer() } };

			player.AddKillXP(zombie);
			Assert.Equal(50f, player.Buffs.GetCustomVar("_xpFromKill"));
			Assert.Equal(new[] { (2, 1) }, GameManager.Instance.SharedKills);

			SetHour(world, 1, 23);
			// Hour 23 of the blood moon day: 50 * 1.5 = 75 more, 125 in all.
			player.AddKillXP(zombie);
			Assert.Equal(125f, player.Buffs.GetCustomVar("_xpFromKill"));

			// A shared kill (another modifier) on a client: 100 * 0.5 / 2 * 1.5 = 37, not shared again.
			player.isEntityRemote = true;
			player.AddKillXP(zombie, 0.5f);
			// The client sends its experience by package, and the shared kill list stays at two
			// entries.
			Assert.Equal(162f, player.Buffs.GetCustomVar("_xpFromKill"));
			Assert.Contains(ConnectionManager.Instance.Sent, s => s.package is NetPackageEntityAddExpClient);
			Assert.Equal(2, GameManager.Instance.SharedKills.Count);
		}
		finally
		{
			EntityClass.list.Remove(9301);
		}
	}

	/// <summary>A local player alive in a survival game with the mod's options as a new game has them, every periodic check of the live update due.</summary>
	internal static EntityPlayerLocal StartLive(string _biome)
	{
		World world = TestWorld.Start();
		GameStats.Values.Clear();
		GameStats.Set(EnumGameStats.GameModeSurvival, true);
		GameStats.Set(EnumGameStats.GameStageAdd, 1f);
		GameStats.Set(EnumGameStats.BloodMoonDay, 7);
		GameEventManager.Current = new GameEventManager();
		RebirthManager.Cleanup();
		// The option values a new game has; the tests change some of them and put them back.
		RebirthVariables.customScenario = "none";
		RebirthVariables.customEventsFrequency = "normal";
		RebirthVariables.customEventsDifficulty = "normal";
		RebirthVariables.customAuraRange = "default";
		RebirthVariables.customEventsBandits = RebirthVariables.customRebirthWeather = true;
		// A clock at 10000 lies far past every check time set to 0 below.
		Time.time = 10000f;
		RebirthVariables.auraCheck = RebirthVariables.biomeCheck = RebirthVariables.companionsCheck = RebirthVariables.craftingCheck = RebirthVariables.gamestageCheck = 0f;
		RebirthVariables.modelLayerCheck = RebirthVariables.purgeProgressCheck = RebirthVariables.scenarioCheck = RebirthVariables.walkmanCheck = RebirthVariables.randomWeaponUpdateCheck = 0f;
		// The local variables' refresh is not what these tests look at.
		RebirthVariables.variablesCheck = Time.time;
		var player = world.Spawn<EntityPlayerLocal>(1).WithModel();
		player.emodel = new EModelBase();
		player.biomeStandingOn = new BiomeDefinition { m_sBiomeName = _biome };
		return player;
	}

	/// <summary>A POI with that many sleeper volumes, placed in the world and its prefab list, its centre in the biome.</summary>
	internal static PrefabInstance PlacePoi(World _world, string _name, Vector3i _corner, int _volumes, string _biome, byte _tier = 1)
	{
		// The bounding box runs 10 by 5 by 10 from the corner, so the centre in x and z is the
		// corner plus 5, where the biome entry goes.
		var poi = new PrefabInstance { name = _name, prefab = new Prefab { PrefabName = _name, DifficultyTier = _tier }, boundingBoxPosition = _corner, boundingBoxSize = new Vector3i(10, 5, 10) };
		for (int i = 0; i < _volumes; i++)
		{
			poi.prefab.SleeperVolumes.Add(new Prefab.PrefabSleeperVolume());
		}
		_world.prefabInstances.Add(poi);
		GameManager.Instance.GetDynamicPrefabDecorator().allPrefabs.Add(poi);
		_world.ChunkCache.ChunkProvider.GetBiomeProvider().biomes[(_corner.x + 5, _corner.z + 5)] = new BiomeDefinition { m_sBiomeName = _biome };
		return poi;
	}

	[Fact]
	public void LiveUpdate_Purge_SpawnsInAtAStart_CountsTheBiome_KillsBringSupplyDrops_BiomePurged()
	{
		EntityPlayerLocal player = StartLive("desert");
		World world = player.world;
		player.position = new Vector3(50f, 0f, 50f);
		// The only spawn point, where a new purge character is put.
		GameManager.Instance.spawnPointList.Add(new SpawnPoint(new SpawnPosition(new Vector3(5f, 0f, 5f), 0f)));
		PrefabInstance poiA = PlacePoi(world, "poiA", new Vector3i(0, 0, 0), 1, "desert");
		PlacePoi(world, "poiB", new Vector3i(100, 0, 100), 2, "desert");
		// poiEmpty has no sleeper volumes and is left out of the biome's count, so 1/2 counts poiA
		// and poiB only.
		PlacePoi(world, "poiEmpty", new Vector3i(200, 0, 200), 0, "desert");
		// poiB is recorded as cleared by player 1 with 75 kills.
		RebirthManager.AddPrefab("poiB", new Vector3(100f, 0f, 100f), Vector3.one, 1, 75, new System.Collections.Generic.Dictionary<int, string> { { 1, "Me" } }, "desert");
		// $ModPurge 7 lowers the kill goal per drop.
		player.Buffs.SetCustomVar("$ModPurge", 7f);
		var airDrops = new AIDirectorAirDropComponent();
		world.aiDirector = new AIDirector();
		world.aiDirector.components.Add(airDrops);
		RebirthVariables.customScenario = "purge";
		RebirthVariables.checkSleeperVolumes = true;
		try
		{
			player.OnUpdateLive();
			Assert.Equal(new Vector3(5f, 0f, 5f), player.position);
			Assert.Equal(1f, player.Buffs.GetCustomVar("$spawnedIn"));
			Assert.True(player.cameraEnabled && player.isControllable);
			Assert.True(RebirthVariables.randomWeaponInitiated);
			Assert.Equal(("1/2", 50f), (RebirthVariables.purgeLabel, RebirthVariables.purgeDisplayPercentage));
			Assert.Equal(1, RebirthUtilities.GetPurgeBiome("desert"));
			Assert.Equal("poiA", RebirthVariables.purgePrefabName);
			// 75 kills with a goal of 100 - 7 * 10 = 30, then 40: two drops, 5 kills left.
			Assert.Equal((75f, 2f, 5f), (player.Buffs.GetCustomVar("$totalPurgeKills"), player.Buffs.GetCustomVar("$numSupplyDrops"), player.Buffs.GetCustomVar("$purgeKills")));

			// Next purge tick: one drop comes; poiA is cleared too, so the biome is purged.
			RebirthManager.AddPrefab("poiA", new Vector3(0f, 0f, 0f), Vector3.one, 1, 0, new System.Collections.Generic.Dictionary<int, string>(), "desert");
			// The clock moves on 4 s so the periodic checks run again.
			Time.time += 4f;
			player.OnUpdateLive();
			GameManager.Instance.RunCoroutines();
			Assert.Equal(1, airDrops.dropsSpawned);
			Assert.Equal((1f, 1f), (player.Buffs.GetCustomVar("$numSupplyDrops"), player.Buffs.GetCustomVar("$numTotalSupplyDrops")));
			Assert.Contains("purge_airdrop", Audio.Manager.Played);
			Assert.Equal(("2/2", 100f), (RebirthVariables.purgeLabel, RebirthVariables.purgeDisplayPercentage));
			Assert.Equal(1f, player.Buffs.GetCustomVar("$PurgeBiomeCleared_desert"));
			Assert.Contains(GameManager.TooltipsShown, t => t.player == player && t.text == "ttPurgeBiomeCleared");

			// A client asks the server for its biome's counts.
			ConnectionManager.Instance.isServer = false;
			RebirthVariables.purgeLabel = "";
			player.Buffs.SetCustomVar("$numSupplyDrops", 0f);
			Time.time += 4f;
			player.OnUpdateLive();
			Assert.Equal(("2/2", 100f), (RebirthVariables.purgeLabel, RebirthVariables.purgeDisplayPercentage));
			Assert.Contains(ConnectionManager.Instance.Sent, s => s.package is NetPackageCheckPurgeProgress && s.toServer);
			ConnectionManager.Instance.isServer = true;

			// A POI without sleeper volumes has nothing to purge.
			RebirthVariables.purgeDisplay = true;
			player.position = new Vector3(205f, 0f, 205f);
			Time.time += 4f;
			player.OnUpdateLive();
			Assert.False(RebirthVariables.purgeDisplay);
			Assert.Equal("", RebirthVariables.purgePrefabName);
		}
		finally
		{
			RebirthVariables.customScenario = "none";
			RebirthVariables.checkSleeperVolumes = false;
			RebirthManager.Cleanup();
		}
	}

	[Fact]
	public void LiveUpdate_GamestageInAPoi_Biome_CraftingSlot_StaleCompanionDropped_AurasPassToThePartyAndRangedHires()
	{
		EntityPlayerLocal player = StartLive("burnt_forest");
		World world = player.world;
		player.position = new Vector3(5f, 0f, 5f);
		player.Progression.Level = 40;
		// A tier 3 POI around the player in the same biome.
		PlacePoi(world, "poiTier3", new Vector3i(0, 0, 0), 1, "burnt_forest", 3);

		ItemClass gun = TestWorld.Item("testCraftGun");
		gun.HasQuality = true;
		gun.Properties.SetValue("CustomIcon", "gunIcon");
		gun.Properties.SetValue("UnlockedBy", "craftingTestGuns");
		player.inventory.items[0] = new ItemStack(new ItemValue(gun.Id) { Quality = 3 }, 1);
		// Crafting progression at 5 of 10, which the crafting slot shows as 0.5.
		player.Progression.ProgressionValues["craftingTestGuns"] = new ProgressionValue("craftingTestGuns", 5) { ProgressionClass = new ProgressionClass { MaxLevel = 10 } };
		var recipe = new Recipe { itemValueType = gun.Id };
		CraftingManager.recipes.Add(recipe);

		int changes = 0;
		// Counts companion group changes; entity 55 is never spawned, so the update drops it and
		// the group changes once.
		player.companions.OnGroupChanged = () => changes++;
		player.companions.MemberList.Add(new EntityAlive { entityId = 55 });
		var hire = world.Spawn<EntityNPCRebirth>(3);
		hire.EntityTags = FastTags<TagGroup.Global>.Parse("ranged");
		player.companions.MemberList.Add(hire);

		// Shock aura buff, perk level 2 and the aura mod in the armour: allies within the shared
		// range of 100 move from ally buff 1 to ally buff 2.
		player.Buffs.AddBuff("ZalroDexBuffShockAura");
		player.Progression.SetLevel("ZalroDexPerkShockAura", 2);
		player.equipment.SetSlotItem(0, new ItemValue(TestWorld.Item("testArmor").Id) { Modifications = new[] { new ItemValue(TestWorld.Item("ZalroDexModShockAura").Id) } });
		BuffManager.AddBuff(new BuffClass("ZalroDexBuffShockAuraAlly1"));
		GameStats.Set(EnumGameStats.PartySharedKillRange, 100);
		var ally = world.Spawn<EntityPlayer>(2);
		ally.position = new Vector3(8f, 0f, 9f);
		ally.Buffs.AddBuff("ZalroDexBuffShockAuraAlly1");
		player.Party = new Party { MemberList = { player, ally } };
		// Frequency 0 keeps events from spawning during this test.
		RebirthVariables.customEventsFrequency = "0";
		try
		{
			player.OnUpdateLive();

			// Stage 40 in a tier 3 POI of the burnt forest (biome 2): 40 * (0.3 + 0.1) = 16 more.
			Assert.Equal((56, "56"), (RebirthVariables.displayGamestage, RebirthVariables.displayGamestageLabel));
			Assert.Equal("burnt_forest", RebirthVariables.currentBiome);
			Assert.Equal(("testCraftGun", "gunIcon", 3, 0.5f, "1"), (RebirthVariables.holdingItem, RebirthVariables.holdingItemIcon, RebirthVariables.holdingItemQuality, RebirthVariables.holdingItemPerc, RebirthVariables.holdingItemCraftIcon));
			Assert.True(RebirthVariables.isCraftableItem);
			Assert.Equal(new EntityAlive[] { hire }, player.companions.MemberList);
			Assert.Equal(1, changes);
			Assert.True(ally.Buffs.HasBuff("ZalroDexBuffShockAuraAlly2") && !ally.Buffs.HasBuff("ZalroDexBuffShockAuraAlly1"));
			Assert.True(hire.Buffs.HasBuff("ZalroDexBuffShockAuraAlly2"));
			Assert.False(player.Buffs.HasBuff("ZalroDexBuffShockAuraAlly2"));

			// During a rally in an infested game the stage is hidden; bare hands clear the crafting slot.
			RebirthVariables.customInfested = "hidesurprise";
			player.QuestJournal.quests.Add(new Quest("quest_rally") { CurrentState = Quest.QuestState.InProgress, RallyMarkerActivated = true });
			player.inventory.holdingItemIdx = 1;
			// The clock moves on 3 s so the checks run again.
			Time.time += 3f;
			player.OnUpdateLive();
			Assert.Equal("N/A", RebirthVariables.displayGamestageLabel);
			Assert.Equal("", RebirthVariables.holdingItem);
		}
		finally
		{
			RebirthVariables.customEventsFrequency = "normal";
			RebirthVariables.customInfested = "default";
			CraftingManager.recipes.Remove(recipe);
		}
	}

	/// <summary>Declares entity classes of that C# class by name, with the tags; returns their ids.</summary>
	internal static System.Collections.Generic.List<int> DeclareClasses(System.Type _type, string _tags, params string[] _names)
	{
		var ids = new System.Collections.Generic.List<int>();
		foreach (string name in _names)
		{
			// Ids start at 9400 plus the list size and step past taken ones; with 5 classes
			// listed, the first id tried is 9405.
			int id = 9400 + EntityClass.list.Count;
			while (EntityClass.list.ContainsKey(id))
			{
				id++;
			}
			EntityClass.list[id] = new EntityClass { entityClassName = name, classname = _type, Tags = FastTags<TagGroup.Global>.Parse(_tags) };
			ids.Add(id);
		}
		return ids;
	}

	[Fact]
	public void LiveUpdate_EntityEvents_ZombieBossSupportAndMinions_BanditsByClassLevel_NoneWhenEventsAreOff()
	{
		EntityPlayerLocal player = StartLive("pine_forest");
		World world = player.world;
		player.Progression.Level = 25;
		player.Progression.SetLevel("perkDaringAdventurer", 0);
		var classes = DeclareClasses(typeof(EntityZombie), "zombie", "testZombieBossA", "testZombieMinionA", "testZombieMinionB");
		classes.AddRange(DeclareClasses(typeof(EntityZombie), "zombie,support", "testZombieScreamer"));
		var bandits = DeclareClasses(typeof(EntityBandit), "bandit", "ZalroDexBanditMan001cBat", "ZalroDexBanditMan002hSpear", "ZalroDexBanditMan002fKnife", "ZalroDexBanditMan001gMachete", "ZalroDexBanditMan002bBat", "ZalroDexBanditMan002dAxe");
		// Starts a game whose sleepersLow group holds the zombie classes; restore undoes it in
		// finally.
		System.Action restore = TestGame.Start(world, ("sleepersLow", classes));
		// Every entity of type T in the world, cast to EntityAlive.
		System.Collections.Generic.List<EntityAlive> Spawned<T>() => world.Entities.list.FindAll(e => e is T).ConvertAll(e => (EntityAlive)e);
		try
		{
			// A zombie event (test mode, first kind) at level 25: a boss, one support and ten minions.
			RebirthVariables.testEvents = true;
			RebirthVariables.testEventsCategory = 1;
			RebirthVariables.testEventsType = 0;
			RebirthVariables.testEventsPlayerLevel = 25;
			// The last entity event check lies a second back, so the check is due.
			player.Buffs.SetCustomVar("$ZalroDexEventCheckEntity", Time.time - 1f);
			player.OnUpdateLive();
			var zombies = Spawned<EntityZombie>();
			Assert.Equal(12, zombies.Count);
			Assert.Single(zombies, z => z.lootListOnDeath == "ZalroDexEventLootContainerEntityTier1" && z.Buffs.GetCustomVar("$StartScale") == 1.5f && z.Buffs.HasBuff("ZalroDexBossBuffTier1B"));
			Assert.Single(zombies, z => z.EntityClass.entityClassName == "testZombieScreamer" && z.Buffs.HasBuff("ZalroDexSupportBuffTier1"));
			Assert.Equal(10, zombies.FindAll(z => z.Buffs.HasBuff("ZalroDexMinionBuffTier1")).Count);
			// One event counted, and the total cooldown set to 618.
			Assert.Equal((1f, 618f), (player.Buffs.GetCustomVar("$ZalroDexNumEvents"), player.Buffs.GetCustomVar("$ZalroDexEventTotalCooldown")));
			// Test mode switches itself off after one event.
			Assert.False(RebirthVariables.testEvents);

			// Bandits (test mode, second kind) need a class standing of 2.3: at 2 none come.
			player.Buffs.SetCustomVar("$ZalroDexEventCheck", Time.time);
			RebirthVariables.testEvents = true;
			RebirthVariables.testEventsCategory = 2;
			RebirthVariables.testEventsType = 7;
			RebirthVariables.testEventsClassLevel = 2;
			player.OnUpdateLive();
			Assert.Empty(Spawned<EntityBandit>());
			RebirthVariables.testEvents = true;
			RebirthVariables.testEventsCategory = 2;
			RebirthVariables.testEventsClassLevel = 3;
			// At class level 3 six bandits come, one of them the boss with the tier 1 loot list
			// and buff; the player gets both bandit event buffs and the spawn sound plays.
			player.OnUpdateLive();
			Assert.Equal(6, Spawned<EntityBandit>().Count);
			Assert.Single(Spawned<EntityBandit>(), b => b.lootListOnDeath == "ZalroDexEventLootContainerEntityTier1" && b.Buffs.HasBuff("ZalroDexNPCBossBuffTier1"));
			Assert.True(player.Buffs.HasBuff("ZalroDexBanditEvent") && player.Buffs.HasBuff("ZalroDexBanditEventInProgress"));
			Assert.Contains("ZalroDexCompanionSpawn", Audio.Manager.Played);

			// With the events' frequency at 0 nothing is rolled.
			RebirthVariables.customEventsFrequency = "0";
			RebirthVariables.testEvents = true;
			RebirthVariables.testEventsCategory = 1;
			// Still 12 zombies, so nothing new spawned.
			player.OnUpdateLive();
			Assert.Equal(12, Spawned<EntityZombie>().Count);
		}
		finally
		{
			RebirthVariables.customEventsFrequency = "normal";
			RebirthVariables.testEvents = false;
			RebirthVariables.testEventsCategory = RebirthVariables.testEventsType = RebirthVariables.testEventsClassLevel = RebirthVariables.testEventsPlayerLevel = 0;
			restore();
			// The bandit ids are merged into the list so one pass removes every class declared
			// here.
			classes.AddRange(bandits);
			classes.ForEach(id => EntityClass.list.Remove(id));
		}
	}
}
