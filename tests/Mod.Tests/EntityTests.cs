/*
 * Exercises the mod's chase task, vehicle and NPC through the same calls the host makes, then
 * checks the resulting fields, buffs, custom variables and world contents. Every fact begins with
 * TestWorld.Start, either directly or through NpcWorld. Small helpers build the pieces. ChaseTask
 * binds an approach-and-attack task to an entity and its class list. Truck and Npc register an
 * entity class in the static EntityClass.list before Init. Hire makes a player the NPC's leader
 * and records the hire with RebirthManager. Facts also change shared statics such as Time.time,
 * GameTimer ticks and RebirthVariables, so the order of steps inside each fact matters.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The mod's entities as the host drives them: the chase task, the vehicle and the NPC.</summary>
public class EntityTests
{
	/// <summary>
	/// Builds a chase task the way the host does. Init binds the entity first, then SetData
	/// supplies a "class" entry. That entry is a comma-separated list of entity class names, each
	/// followed by a number, for example "EntityPlayer,30".
	/// </summary>
	internal static EAIApproachAndAttackTargetSDX ChaseTask(EntityAlive _entity, string _classes)
	{
		var task = new EAIApproachAndAttackTargetSDX();
		task.Init(_entity);
		var data = new DictionarySave<string, string>();
		data.Add("class", _classes);
		task.SetData(data);
		return task;
	}

	/// <summary>
	/// Five entities share one world. The zombie spawns first, and the players' distances along x
	/// are set after spawning.
	/// </summary>
	[Fact]
	public void ChaseTask_ChoosesNearestLivePlayer_NotForCompanions()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombie>(1);
		var far = world.Spawn<EntityPlayer>(2);
		far.position = new Vector3(250f, 0f, 0f);
		var near = world.Spawn<EntityPlayer>(3);
		near.position = new Vector3(20f, 0f, 0f);
		var nearer = world.Spawn<EntityPlayer>(4);
		nearer.position = new Vector3(5f, 0f, 0f);
		// Of the four players, the dead one at 1 and the spectator at 5 are nearer than the
		// expected target. The test expects both to be passed over, leaving 20 and 250, so the
		// player at 20 wins.
		nearer.IsSpectator = true;
		var dead = world.Spawn<EntityPlayer>(5);
		dead.position = new Vector3(1f, 0f, 0f);
		dead.Health = 0;

		// The unknown class name "NoSuchEntity" in the list must not stop the task from finding a
		// player.
		var task = ChaseTask(zombie, "NoSuchEntity,5,EntityPlayer,30");
		Assert.True(task.CanExecute());
		Assert.Same(near, zombie.GetAttackTarget());
		// The attack target time is expected to be set to 200 once the target is chosen.
		Assert.Equal(200, zombie.attackTargetTime);

		// A revenge target comes first, but an animal is no class the task chases.
		var rabbit = world.Spawn<EntityAnimalRabbit>(6);
		// With a revenge target set, CanExecute is expected to fail even though live players stay
		// in range. The revenge target is cleared afterwards so the leader check below runs on its
		// own.
		zombie.SetRevengeTarget(rabbit);
		Assert.False(task.CanExecute());
		zombie.SetRevengeTarget(null);

		// A companion (it has a leader) leaves its targets to its orders.
		zombie.Buffs.SetCustomVar("$Leader", 3f);
		// The "$Leader" custom variable alone is what marks the zombie as a companion here. Its
		// value is a player id.
		Assert.False(task.CanExecute());
	}

	[Fact]
	public void ChaseTask_ApproachesThenAttacks()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombie>(1);
		// A bare-hand reach of 1.5 is what decides "in reach" below. The player starts 10 away and
		// later moves to 1.
		zombie.inventory.bareHandItem.Actions[0] = new ItemAction { Range = 1.5f };
		var player = world.Spawn<EntityPlayer>(2);
		player.position = new Vector3(10f, 0f, 0f);
		// The player is added to the zombie's seen list before CanExecute, which must succeed
		// before Start and Update are called.
		zombie.seen.Add(player);
		var task = ChaseTask(zombie, "EntityPlayer,30");
		Assert.True(task.CanExecute());
		task.Start();

		task.Update();
		// On the first Update, out of reach, the task paths to the player's feet, looks at the
		// head and does not attack.
		Assert.Equal(player.position, zombie.navigator.getPath().GetEndPos());
		Assert.Equal(player.getHeadPosition(), zombie.lookPosition);
		Assert.Equal(0, zombie.attacksDone);

		// In reach it stops and attacks once its timeout has run out.
		player.position = new Vector3(1f, 0f, 0f);
		// Six updates with the player inside reach are expected to clear the path and to land
		// exactly one attack.
		for (int i = 0; i < 6; i++)
		{
			task.Update();
		}
		Assert.Null(zombie.navigator.getPath());
		Assert.Equal(1, zombie.attacksDone);
		// The task keeps running while its target lives. Setting the target's health to 0 makes
		// Continue return false.
		Assert.True(task.Continue());

		player.Health = 0;
		Assert.False(task.Continue());
	}

	[Fact]
	public void ChaseTask_GivesUpAndGoesHome()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombie>(1);
		var player = world.Spawn<EntityPlayer>(2);
		player.position = new Vector3(30f, 0f, 0f);
		zombie.position = new Vector3(2f, 0f, 0f);
		// "EntityPlayer,0.06" puts the player at 30 in the list. A blocking target task is added
		// to the zombie's AI manager so the test can see whether the chase task switches other
		// target tasks on and off.
		var task = ChaseTask(zombie, "EntityPlayer,0.06");
		var blocking = new EAIBlockingTargetTask();
		zombie.aiManager.targetTasks.Add(blocking);
		Assert.True(task.CanExecute());
		task.Start();
		// Start records the zombie's position at that moment as ChaseReturnLocation, here (2,0,0),
		// before the zombie is moved 6 away to (8,0,0).
		Assert.Equal(new Vector3(2f, 0f, 0f), zombie.ChaseReturnLocation);
		zombie.position = new Vector3(8f, 0f, 0f);

		// Two updates are expected to drop the attack target and turn the blocking task on.
		// Continue stays true because the zombie still has to get home.
		task.Update();
		task.Update();
		Assert.Null(zombie.GetAttackTarget());
		Assert.True(blocking.canExecute);
		Assert.True(task.Continue());

		task.Update();
		// The third update paths back to the recorded return location.
		Assert.Equal(new Vector3(2f, 0f, 0f), zombie.navigator.getPath().GetEndPos());

		// Close to home at (2.2, 0.5, 0), one update places the zombie at the return x and z while
		// it keeps its own y of 0.5. The task then ends, and Reset turns the blocking task off
		// again.
		zombie.position = new Vector3(2.2f, 0.5f, 0f);
		task.Update();
		Assert.Equal(new Vector3(2f, 0.5f, 0f), zombie.position);
		Assert.False(task.Continue());
		task.Reset();
		Assert.False(blocking.canExecute);
	}

	/// <summary>
	/// Registers a "Car" class under the id 9001 in the static EntityClass.list and spawns a truck
	/// with 800 base health. Every fact that calls this removes 9001 at its end, so the next call
	/// can add it again.
	/// </summary>
	static EntityVehicleRebirth Truck(World _world)
	{
		var ec = new EntityClass { entityClassName = "vehicleTestTruck" };
		ec.Properties.Values["VehicleType"] = "Car";
		EntityClass.list.Add(9001, ec);
		var truck = new EntityVehicleRebirth { entityId = 50 };
		truck.Stats.Health.BaseMax = 800f;
		truck.Init(9001);
		_world.SpawnEntityInWorld(truck);
		return truck;
	}

	[Fact]
	public void Vehicle_PartSlotsSteeringAndSave()
	{
		World world = TestWorld.Start();
		EntityVehicleRebirth truck = Truck(world);
		// Init takes the truck's health from the 800 base maximum.
		Assert.Equal(800, truck.Health);

		// Only a single placeholder part grows into the type's slots.
		truck.OnAddedToWorld();
		// An empty part array stays empty after OnAddedToWorld.
		Assert.Empty(truck.itemValues);
		// A single ItemValue.None placeholder is expected to grow into 7 empty slots for the "Car"
		// type.
		truck.itemValues = new[] { ItemValue.None };
		truck.OnAddedToWorld();
		Assert.Equal(7, truck.itemValues.Length);
		Assert.All(truck.itemValues, v => Assert.True(v.IsEmpty()));

		truck.wheels = new[] { new EntityDriveable.Wheel(), new EntityDriveable.Wheel(), new EntityDriveable.Wheel(), new EntityDriveable.Wheel() };
		truck.wheelDir = 20f;
		// With four wheels and a direction of 20, the first two wheels take the angle and the
		// other two get 0.
		truck.UpdateWheelsSteering();
		Assert.Equal(new[] { 20f, 20f, 0f, 0f }, System.Array.ConvertAll(truck.wheels, w => w.wheelC.steerAngle));
		truck.wheels = new[] { new EntityDriveable.Wheel(), new EntityDriveable.Wheel() };
		truck.wheels[1].wheelC.steerAngle = 5f;
		// With two wheels, only the first steers. The second wheel's earlier angle of 5 is reset
		// to 0.
		truck.UpdateWheelsSteering();
		Assert.Equal(new[] { 20f, 0f }, System.Array.ConvertAll(truck.wheels, w => w.wheelC.steerAngle));

		// These values cover parts, oil, body durability, health and the "$autoLoot" custom
		// variable. Each one is written and must come back from Read.
		truck.itemValues[1] = new ItemValue(TestWorld.Item("vehicleTestEngine").Id) { Quality = 4 };
		truck.OilPerc = 0.5f;
		truck.bodyDurability = 300f;
		truck.maxBodyDurability = 1000f;
		truck.Health = 650;
		truck.Buffs.SetCustomVar("$autoLoot", 1f);
		var stream = new MemoryStream();
		truck.Write(new BinaryWriter(stream), false);
		// The stream is rewound before it is read into a new truck, loaded with version 1.
		stream.Position = 0;
		var loaded = new EntityVehicleRebirth();
		loaded.Read(1, new BinaryReader(stream));
		Assert.Equal(650, loaded.Health);
		Assert.Equal(4, loaded.itemValues[1].Quality);
		Assert.Equal(0.5f, loaded.OilPerc);
		Assert.Equal(300f, loaded.bodyDurability);
		Assert.Equal(1000f, loaded.maxBodyDurability);
		// The autoLoot flag on the loaded truck comes back together with the "$autoLoot" custom
		// variable it mirrors.
		Assert.True(loaded.autoLoot);
		Assert.Equal(1f, loaded.Buffs.GetCustomVar("$autoLoot"));
		EntityClass.list.Remove(9001);
	}

	[Fact]
	public void Vehicle_AutoLootsNearbyContainersIntoItsBag()
	{
		World world = TestWorld.Start();
		EntityVehicleRebirth truck = Truck(world);
		var owner = world.Spawn<EntityPlayer>(7);
		// The truck's owner is a platform identifier. Looting resolves it through GameManager's
		// persistent players to the entity id 7, which the loot manager records below.
		var ownerId = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "owner" };
		GameManager.Instance.persistentPlayers.Players[ownerId] = new PersistentPlayerData { UserIdentifier = ownerId, EntityId = 7 };
		truck.owner = ownerId;
		ItemClass nails = TestWorld.Item("vehicleTestNails");
		ItemClass cloth = TestWorld.Item("vehicleTestCloth");
		var backpackClass = new EntityClass { entityClassName = "BackpackNPC" };
		EntityClass.list.Add(9002, backpackClass);

		// Spawns a loot container entity at a position, with a given entity class and the given
		// item stacks as its contents.
		EntityLootContainer Drop(int _id, Vector3 _pos, int _entityClass, params ItemStack[] _items)
		{
			var drop = world.Spawn<EntityLootContainer>(_id);
			drop.position = _pos;
			drop.entityClass = _entityClass;
			drop.lootContainer = new TileEntityLootContainer(null) { items = _items };
			return drop;
		}
		// The near drop sits about 14 from the truck and holds 5 nails, an empty slot and 2 cloth.
		// The far drop is 100 away. The backpack is only 5 away but uses the "BackpackNPC" class.
		var near = Drop(60, new Vector3(10f, 0f, 10f), 9001, new ItemStack(new ItemValue(nails.Id), 5), ItemStack.Empty.Clone(), new ItemStack(new ItemValue(cloth.Id), 2));
		var far = Drop(61, new Vector3(100f, 0f, 0f), 9001, new ItemStack(new ItemValue(nails.Id), 1));
		var backpack = Drop(62, new Vector3(-5f, 0f, 0f), 9002, new ItemStack(new ItemValue(nails.Id), 1));
		truck.bag.items[0] = new ItemStack(new ItemValue(nails.Id), 10);

		// Switched off, nothing is looted.
		Time.time = 100f;
		truck.Update();
		Assert.Equal(10, truck.bag.GetItemCount(new ItemValue(nails.Id)));

		truck.Buffs.SetCustomVar("$autoLoot", 1f);
		Time.time = 200f;
		// Switched on at time 200, the truck merges the near drop into its bag: 10 + 5 = 15 nails
		// and 2 cloth. The drop entity is then removed from the world.
		truck.Update();
		Assert.Equal(15, truck.bag.GetItemCount(new ItemValue(nails.Id)));
		Assert.Equal(2, truck.bag.GetItemCount(new ItemValue(cloth.Id)));
		Assert.Null(world.GetEntity(60));
		// The near container is opened under the owner's entity id 7 and is not left marked as
		// accessed. The far drop and the backpack both stay in the world.
		Assert.Contains(((ITileEntityLootable)near.lootContainer, 7), GameManager.Instance.lootManager.Opened);
		Assert.Same(far, world.GetEntity(61));
		Assert.Same(backpack, world.GetEntity(62));
		Assert.False(near.lootContainer.IsUserAccessing());

		// A full bag leaves the container and waits longer.
		truck.bag.items = new[] { new ItemStack(new ItemValue(cloth.Id), 500) };
		Drop(63, new Vector3(0f, 0f, 5f), 9001, new ItemStack(new ItemValue(nails.Id), 3));
		Time.time = 300f;
		truck.Update();
		Assert.NotNull(world.GetEntity(63));
		Assert.Equal(15, truck.autoLootTick);

		// A driven vehicle doesn't loot.
		truck.driver = owner;
		Time.time = 400f;
		truck.Update();
		Assert.Equal(300f, truck.autoLootCheck);
		EntityClass.list.Remove(9001);
		EntityClass.list.Remove(9002);
	}

	// ---- The NPC ----

	internal static World NpcWorld()
	{
		// Resets shared state for NPC facts. It clears RebirthManager, installs a new
		// FactionManager with factions 1 (whiteriver), 2 (trader) and 3 (bandits), and sets the
		// game ticks and Time.time to 0. Later facts rely on these faction ids: 1 for a hired NPC,
		// 2 after a respawn and 3 for a bandit.
		World world = TestWorld.Start();
		RebirthManager.Cleanup();
		FactionManager.Instance = new FactionManager();
		FactionManager.Instance.Factions.Add(new Faction { ID = 1, Name = "whiteriver" });
		FactionManager.Instance.Factions.Add(new Faction { ID = 2, Name = "trader" });
		FactionManager.Instance.Factions.Add(new Faction { ID = 3, Name = "bandits" });
		GameTimer.Instance.ticks = 0;
		Time.time = 0f;
		return world;
	}

	/// <summary>An NPC of a class with the tags and properties, made and added to the world as the host does.</summary>
	internal static EntityNPCRebirth Npc(World _world, int _id, string _tags, params (string key, string value)[] _properties)
	{
		// The class is registered under 9100 plus the NPC's id, and its name is "npcTest" plus the
		// id. Hire records use that name.
		var ec = new EntityClass { entityClassName = "npcTest" + _id, classname = typeof(EntityNPCRebirth), Tags = FastTags<TagGroup.Global>.Parse(_tags) };
		foreach ((string key, string value) in _properties)
		{
			ec.Properties.Values[key] = value;
		}
		EntityClass.list.Add(9100 + _id, ec);
		// The NPC starts at (0,60,0) with a model, a BoxCollider, an EModelBase and a loot
		// container. Facts later check the collider's enabled flag and the container's size. Init,
		// SpawnEntityInWorld and OnAddedToWorld then run in that order.
		var npc = new EntityNPCRebirth { entityId = _id, position = new Vector3(0f, 60f, 0f) }.WithModel();
		npc.gameObject.AddComponent<BoxCollider>();
		npc.emodel = new EModelBase();
		npc.lootContainer = new TileEntityLootContainer(null);
		npc.Init(9100 + _id);
		_world.SpawnEntityInWorld(npc);
		npc.OnAddedToWorld();
		return npc;
	}

	internal static EntityPlayer Hire(World _world, EntityNPCRebirth _npc, int _playerId = 7)
	{
		// Reuses an existing player with that id, or spawns one. It then sets the NPC's "$Leader"
		// custom variable and adds a RebirthManager hire record with the NPC's id, name, class
		// name and position.
		var player = _world.GetEntity(_playerId) as EntityPlayer ?? _world.Spawn<EntityPlayer>(_playerId);
		_npc.Buffs.SetCustomVar("$Leader", _playerId);
		RebirthManager.AddHire(_playerId, _npc.entityId, _npc.EntityName, _npc.EntityClass.entityClassName, _npc.position, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		return player;
	}

	[Fact]
	public void Npc_CreatedFromItsClass()
	{
		World world = NpcWorld();
		var ec = new EntityClass();
		var npc = Npc(world, 20, "npc,survivor", ("DespawnAfter", "30"), ("WeaponType", "PistolUser"), ("Hirable", "false"), ("Names", "npcNameAnna,npcNameBea"), ("EyeHeight", "1.7"), ("SleeperInstantAwake", "false"), ("IsAlwaysAwake", "true"));
		// Each class property is expected to land on its field: DespawnAfter, WeaponType, Hirable,
		// EyeHeight and IsAlwaysAwake.
		Assert.Equal(30UL, npc.tempSpawn);
		Assert.Equal("PistolUser", npc.strWeaponType);
		Assert.False(npc.isHirable);
		Assert.Equal(1.7f, npc.flEyeHeight);
		Assert.True(npc.isAlwaysAwake);
		// With two names listed, either may be chosen.
		Assert.Contains(npc.EntityName, new[] { "npcNameAnna", "npcNameBea" });
		// The container is 8 wide and 3 or 4 tall. The chosen height is copied into
		// "$FR_NPC_ContainerY".
		Assert.Equal(8, npc.lootContainer.GetContainerSize().x);
		Assert.InRange(npc.lootContainer.GetContainerSize().y, 3, 4);
		Assert.Equal(npc.lootContainer.GetContainerSize().y, npc.Buffs.GetCustomVar("$FR_NPC_ContainerY"));

		// A hire's record keeps its name; its class's boundary sizes its collider.
		RebirthManager.AddHire(7, 21, "Bob", "npcTest21", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0, 0, 0, true);
		var bob = new EntityNPCRebirth { entityId = 21, gameObject = new GameObject("bob") };
		BoxCollider box = bob.gameObject.AddComponent<BoxCollider>();
		var boundary = new DynamicProperties();
		// The class's "Boundary" sub-properties are expected to size the entity's own BoxCollider
		// to 1,2,1 and to centre it at 0,1,0.
		boundary.Values["BoundaryBox"] = "1,2,1";
		boundary.Values["Center"] = "0,1,0";
		ec.Properties.Values["Names"] = "npcNameCid";
		ec.Properties.Classes["Boundary"] = boundary;
		EntityClass.list.Add(9121, ec);
		bob.Init(9121);
		world.SpawnEntityInWorld(bob);
		Assert.Equal("Bob", bob.EntityName);
		Assert.Equal(new Vector3(1f, 2f, 1f), box.size);
		Assert.Equal(new Vector3(0f, 1f, 0f), box.center);

		// Ally animals get one row; a container that holds items keeps its size.
		var dog = Npc(world, 22, "allyanimal");
		// The "allyanimal" tag is expected to give a container 10 wide and 1 tall.
		Assert.Equal(new Vector2i(10, 1), dog.lootContainer.GetContainerSize());
		// This NPC is never spawned. OnAddedToWorld alone runs on a container that already holds
		// bread and is 1 by 1, and the container keeps that size, with the height of 1 copied into
		// the custom variable.
		var full = new EntityNPCRebirth { entityId = 23, lootContainer = new TileEntityLootContainer(null) { items = new[] { new ItemStack(new ItemValue(TestWorld.Item("npcTestBread").Id), 1) }, containerSize = new Vector2i(1, 1) } };
		full.OnAddedToWorld();
		Assert.Equal(new Vector2i(1, 1), full.lootContainer.GetContainerSize());
		Assert.Equal(1f, full.Buffs.GetCustomVar("$FR_NPC_ContainerY"));
	}

	[Fact]
	public void Npc_TakesDamage()
	{
		World world = NpcWorld();
		var npc = Npc(world, 30, "npc,melee,nanospawner");
		// Falling damage is ignored. So is any damage while "onMission" is 1. Health stays at 100
		// until the mission flag is cleared.
		Assert.Equal(0, npc.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Falling), 50, false, 1f));
		npc.Buffs.SetCustomVar("onMission", 1f);
		Assert.Equal(0, npc.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Bashing), 50, false, 1f));
		npc.Buffs.SetCustomVar("onMission", 0f);
		Assert.Equal(100, npc.Health);

		// The companion explosion hits a melee hire for 20 whatever its strength.
		var player = Hire(world, npc);
		// The blast is heat damage from an item named "otherExplosion". Against this hired melee
		// NPC, a strength of 500 is cut to 20, which leaves health at 80.
		var blast = new DamageSource(EnumDamageSource.External, EnumDamageTypes.Heat) { AttackingItem = new ItemValue(TestWorld.Item("otherExplosion").Id) };
		Assert.Equal(20, npc.DamageEntity(blast, 500, false, 1f));

		// Below 85 percent health the nanospawner sends its first wave, once.
		EntityClass.list.Add(9190, new EntityClass { entityClassName = "NanoCyborg002_FR", classname = typeof(EntityZombie) });
		Audio.Manager.Played.Clear();
		// Health goes 80, then 70, then 60. Both hits leave it under 85, yet only one sound plays
		// and one NanoCyborg002_FR is spawned, and "$NanoStage" becomes 1.
		npc.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Bashing), 10, false, 1f);
		npc.DamageEntity(new DamageSource(EnumDamageSource.External, EnumDamageTypes.Bashing), 10, false, 1f);
		Assert.Equal(1f, npc.Buffs.GetCustomVar("$NanoStage"));
		Assert.Equal(new[] { "ZalroDexNanoSpawn" }, Audio.Manager.Played);
		Assert.Single(world.Entities.list, e => e.EntityClass?.entityClassName == "NanoCyborg002_FR");
		Assert.Equal(60, npc.Health);

		// Its leader can't hurt it, a bandit can, and so can the world.
		var bandit = world.Spawn<EntityBandit>(31);
		bandit.factionId = 3;
		npc.factionId = 1;
		// The leader's id 7 cannot damage the NPC. A faction-3 bandit can damage the faction-1
		// NPC, and so can the source id -1.
		Assert.False(npc.CanDamageEntity(player.entityId));
		Assert.True(npc.CanDamageEntity(bandit.entityId));
		Assert.True(npc.CanDamageEntity(-1));
		EntityClass.list.Remove(9190);
	}

	[Fact]
	public void Npc_FatalHit_HireComesBack_OthersDie()
	{
		World world = NpcWorld();
		var npc = Npc(world, 40, "npc,survivor");
		Hire(world, npc);
		// The hire record's respawn position is set through UpdateHireInfo, so the respawn below
		// has a place to go.
		RebirthManager.UpdateHireInfo(40, "reSpawnPosition", "", new Vector3(50f, 61f, 50f).ToString(), Vector3.zero.ToString());
		npc.Health = 30;
		var zombie = world.Spawn<EntityZombie>(41);
		// A 40-point hit on 30 health would kill the NPC. Instead, the hired NPC is expected to be
		// held at 1 health and stay alive. It is flagged for respawn, switched to order 2 and
		// faction 2, and given the death trigger and the respawned buff.
		npc.ProcessDamageResponseLocal(new DamageResponse { Source = new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 41), Strength = 40 });
		Assert.Equal(1, npc.Health);
		Assert.False(npc.bDead);
		Assert.Equal(1f, npc.Buffs.GetCustomVar("$FR_NPC_Respawn"));
		Assert.Equal(2f, npc.Buffs.GetCustomVar("CurrentOrder"));
		Assert.Equal(2, npc.factionId);
		Assert.Contains("DeathTrigger", npc.emodel.avatarController.triggered);
		Assert.True(npc.Buffs.HasBuff("ZalroDexRespawned"));
		// The single hire record is updated to order 1 and the respawn position, and entity 40 is
		// added as an observer.
		RebirthManager.hireInfo hire = Assert.Single(RebirthManager.playerHires);
		Assert.Equal(1, hire.order);
		Assert.Equal(new Vector3(50f, 61f, 50f), hire.spawnPosition);
		Assert.Equal(40, Assert.Single(RebirthManager.observers).entityID);
		// The move and the heal happen only once the queued coroutines run. The NPC ends at
		// (50,61,50) with 100 health.
		GameManager.Instance.RunCoroutines();
		Assert.Equal(new Vector3(50f, 61f, 50f), npc.position);
		Assert.Equal(100, npc.Health);

		// An invincible NPC shrugs the hit off; an unhired one dies of it.
		var guard = Npc(world, 42, "npc");
		guard.Buffs.SetCustomVar("$FR_NPC_Invincible", 1f);
		// A 400-point hit leaves the NPC with "$FR_NPC_Invincible" at its full 100 health.
		guard.ProcessDamageResponseLocal(new DamageResponse { Source = new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 41), Strength = 400 });
		Assert.Equal(100, guard.Health);
		var stranger = Npc(world, 43, "npc");
		stranger.bWillRespawn = true;
		// An unhired NPC dies of the same hit. Its bWillRespawn is cleared, it gets the hit buff,
		// and the attacking zombie records it as its damaged target.
		stranger.ProcessDamageResponseLocal(new DamageResponse { Source = new DamageSourceEntity(EnumDamageSource.External, EnumDamageTypes.Bashing, 41), Strength = 400 });
		Assert.True(stranger.bDead);
		Assert.False(stranger.bWillRespawn);
		Assert.True(stranger.Buffs.HasBuff("ZalroDexHit"));
		Assert.Same(stranger, zombie.GetDamagedTarget());
	}

	[Fact]
	public void Npc_IsHiredAndFollowsItsLeader()
	{
		World world = NpcWorld();
		var npc = Npc(world, 50, "npc,survivor");
		npc.NPCInfo = new NPCInfo();
		// With NPCInfo set, an unhired NPC offers a single "talk" command. "$FR_NPC_NoHire"
		// removes every command.
		Assert.Equal("talk", Assert.Single(npc.GetActivationCommands(Vector3i.zero, null)).text);
		npc.Buffs.SetCustomVar("$FR_NPC_NoHire", 1f);
		Assert.Empty(npc.GetActivationCommands(Vector3i.zero, null));
		npc.Buffs.SetCustomVar("$FR_NPC_NoHire", 0f);
		// Unhired, the NPC counts as dead when it is out of the world. Once hired, it does not.
		Assert.True(npc.IsDeadIfOutOfWorld());

		// Hired: it finds its leader, joins the companions and copies the leader's crouch.
		var player = Hire(world, npc);
		player.Crouching = true;
		// The first live update at time 0 finds the leader, adds the NPC to the leader's
		// companions and sets faction 1. Crouching is copied only on the next update, at time 11.
		npc.OnUpdateLive();
		Assert.Same(player, npc.LeaderUtils.Owner);
		Assert.Contains(npc, player.Companions.MemberList);
		Assert.Equal(1, npc.factionId);
		Time.time = 11f;
		npc.OnUpdateLive();
		Assert.True(npc.Crouching);
		Assert.False(npc.IsDeadIfOutOfWorld());
		Assert.True(npc.IsFriendlyPlayer(player));
		npc.bWillRespawn = true;
		// A hired NPC with bWillRespawn set is expected to ignore MarkToUnload.
		npc.MarkToUnload();
		Assert.False(npc.markedForUnload);

		// Following, it is brought just behind its leader, one above the leader's height.
		player.position = new Vector3(10f, 65f, 10f);
		// With order 2, or with IsTeleporting already set, TeleportToPlayer leaves the NPC at
		// (0,60,0).
		npc.Buffs.SetCustomVar("CurrentOrder", 2f);
		npc.TeleportToPlayer(player);
		Assert.Equal(new Vector3(0f, 60f, 0f), npc.position);
		npc.Buffs.SetCustomVar("CurrentOrder", 1f);
		npc.LeaderUtils.IsTeleporting = true;
		npc.TeleportToPlayer(player);
		Assert.Equal(new Vector3(0f, 60f, 0f), npc.position);
		npc.LeaderUtils.IsTeleporting = false;
		npc.TeleportToPlayer(player);
		// With order 1, the NPC lands at the leader's x, one below the leader's z and one above
		// the leader's 65 height, giving (10,66,9). Its collider is switched off.
		Assert.Equal(new Vector3(10f, 66f, 9f), npc.position);
		Assert.False(npc.GetComponent<BoxCollider>().enabled);

		// While the leader drives, a follower rides along high above, flying.
		player.AttachedToEntity = world.Spawn<EntityVehicle>(51);
		Time.time = 22f;
		npc.OnUpdateLive();
		Assert.Equal(new Vector3(10f, 165f, 10f), npc.position);
		Assert.True(npc.IsFlyMode.Value);

		// An NPC that lost its hire record leaves the world.
		RebirthManager.RemoveHire(50, false);
		Time.time = 33f;
		npc.OnUpdateLive();
		Assert.Null(world.GetEntity(50));
	}

	[Fact]
	public void Npc_TakesOrders_MissionHidesIt()
	{
		World world = NpcWorld();
		var npc = Npc(world, 60, "npc");
		var player = Hire(world, npc);
		npc.OnUpdateLive();
		var zombie = world.Spawn<EntityZombie>(61);
		// The zombie targets the NPC and is also the NPC's revenge target, so hiding can be seen
		// to release it.
		zombie.attackTarget = npc;
		npc.SetRevengeTarget(zombie);
		npc.AddNavObject("npcMarker", "", "");
		npc.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

		// Sent on a mission: its attacker lets go, it goes out of reach and its marker hides.
		npc.HideNPC(true);
		Assert.Null(zombie.attackTarget);
		Assert.True(zombie.ragdolled);
		Assert.Equal(1.3f, npc.Buffs.GetCustomVar("$Scale"));
		Assert.Equal(1f, npc.Buffs.GetCustomVar("onMission"));
		Assert.Equal(1f, npc.Buffs.GetCustomVar("$FR_NPC_Hidden"));
		Assert.False(npc.NavObject.IsActive);
		Assert.False(npc.GetComponent<BoxCollider>().enabled);
		// Hiding again while scaled to zero must not overwrite the stored 1.3.
		npc.transform.localScale = Vector3.zero;
		npc.HideNPC(true);
		Assert.Equal(1.3f, npc.Buffs.GetCustomVar("$Scale"));

		// Back from it: seen again at its size, its mission buffs gone.
		npc.Buffs.AddBuff("ZalroDexGoMiningCoal");
		player.Buffs.AddBuff("ZalroDexHelpRepairBuff");
		npc.HideNPC(false);
		Assert.Equal(1.3f, npc.transform.localScale.y);
		Assert.True(npc.GetComponent<BoxCollider>().enabled);
		Assert.False(npc.Buffs.HasCustomVar("$FR_NPC_Hidden"));
		Assert.False(npc.Buffs.HasBuff("ZalroDexGoMiningCoal"));
		Assert.False(player.Buffs.HasBuff("ZalroDexHelpRepairBuff"));
		Assert.True(npc.NavObject.IsActive);

		// Order 10 (reposition) falls back to following; following, its place is kept in its record.
		npc.Buffs.SetCustomVar("CurrentOrder", 10f);
		npc.position = new Vector3(4f, 60f, 4f);
		Time.time = 6f;
		// At time 6, order 10 becomes order 1. At time 12, the hire record's spawn position takes
		// the NPC's current position.
		npc.OnUpdateLive();
		Assert.Equal(1f, npc.Buffs.GetCustomVar("CurrentOrder"));
		Time.time = 12f;
		npc.OnUpdateLive();
		Assert.Equal(npc.position, Assert.Single(RebirthManager.playerHires).spawnPosition);
	}

	[Fact]
	public void Npc_RepairsBlocksAroundIt_WithItsLeadersStorage()
	{
		World world = NpcWorld();
		// The game stat for time-of-day increase per second is set to 20 before the NPC is made.
		GameStats.Set(EnumGameStats.TimeOfDayIncPerSec, 20);
		var npc = Npc(world, 70, "npc");
		var player = Hire(world, npc);
		player.position = new Vector3(0f, 60f, 3f);
		npc.OnUpdateLive();
		ItemClass wood = TestWorld.Item("resourceWood");
		TestWorld.Item("resourceConcreteMix");
		// The leader's player-storage chest holds 8 wood. Both repair resources are registered as
		// items.
		var chest = world.Place(new TileEntityLootContainer(null) { bPlayerStorage = true, items = new[] { new ItemStack(new ItemValue(wood.Id), 8) } }, new Vector3i(2, 60, 2));
		var woodWall = TestWorld.Block<Block>("npcTestWoodWall");
		woodWall.MaxDamage = 1000;
		woodWall.RepairItems = new List<Block.SItemNameCount> { new Block.SItemNameCount { ItemName = "resourceWood", Count = 10 } };
		var concrete = TestWorld.Block<Block>("npcTestConcrete");
		concrete.MaxDamage = 1000;
		concrete.RepairItems = new List<Block.SItemNameCount> { new Block.SItemNameCount { ItemName = "resourceConcreteMix", Count = 4 } };
		var dirt = TestWorld.Block<Block>("terrDirt");
		dirt.MaxDamage = 100;
		dirt.RepairItems = woodWall.RepairItems;
		// The damaged blocks are a wood wall at half its 1000 damage, a fully damaged concrete
		// block, a concrete block at 500 below and to the side, and dirt at 50 of 100.
		world.blocks[new Vector3i(1, 60, 0)] = new BlockValue(woodWall.blockID) { damage = 500 };
		world.blocks[new Vector3i(-1, 61, 0)] = new BlockValue(concrete.blockID) { damage = 1000 };
		world.blocks[new Vector3i(0, 59, 5)] = new BlockValue(concrete.blockID) { damage = 500 };
		world.blocks[new Vector3i(0, 59, 0)] = new BlockValue(dirt.blockID) { damage = 50 };

		// Repair runs on a live update while the NPC is hidden with a HideDuration of 100 and
		// bRepair set. strSerialize starts as "resourceNails|9".
		npc.Buffs.SetCustomVar("$FR_NPC_Hidden", 1f);
		npc.HideDuration = 100f;
		npc.bRepair = true;
		npc.strSerialize = "resourceNails|9";
		npc.OnUpdateLive();

		// The wood wall is fully repaired. The chest goes from 8 to 3 wood, so five were used for
		// a wall at half of 1000 damage whose full repair lists 10.
		Assert.Equal(0, world.GetBlock(new Vector3i(1, 60, 0)).damage);
		Assert.Equal(3, ItemStack.CountIn(chest.items, new ItemValue(wood.Id)));
		// The fully damaged concrete block and the dirt keep their damage.
		Assert.Equal(1000, world.GetBlock(new Vector3i(-1, 61, 0)).damage);
		Assert.Equal(50, world.GetBlock(new Vector3i(0, 59, 0)).damage);
		// After the pass, strSerialize names concrete mix with 6, bRepair is cleared, and the
		// leader gets the display variable and the repair buff. "$FR_NPC_Repair" equals this NPC's
		// entity id of 70.
		Assert.Equal("resourceConcreteMix|6", npc.strSerialize);
		Assert.False(npc.bRepair);
		Assert.Equal(1f, player.Buffs.GetCustomVar("$varZalroDexHelpRepairBuffDisplay"));
		Assert.Equal(70f, player.Buffs.GetCustomVar("$FR_NPC_Repair"));
		Assert.True(player.Buffs.HasBuff("ZalroDexHelpRepairBuff"));
	}

	/// <summary>
	/// Makes a stack of an item registered by name, with the given count.
	/// </summary>
	static ItemStack Stack(string _item, int _count) => new ItemStack(new ItemValue(TestWorld.Item(_item).Id), _count);

	[Fact]
	public void Npc_UsesItsOwnContainer_AndIsLootedWhenDead()
	{
		World world = NpcWorld();
		var npc = Npc(world, 80, "npc,survivor");
		Hire(world, npc);
		// Registering these items ahead of time lets the NPC look them up by name when it picks
		// supplies from its container.
		foreach (string item in new[] { "ZalroDexModShockResist", "ZalroDexModSmokeResist", "ZalroDexModFireShockResist", "ZalroDexModFireShockSmokeResist", "drinkJarBoiledWater", "drinkJarPureMineralWater", "foodRawMeat", "resourceBone", "foodRottingFlesh", "medicalFirstAidBandage", "drugPainkillers" })
		{
			TestWorld.Item(item);
		}
		npc.OnUpdateLive();
		npc.lootContainer.items = new[] { Stack("ZalroDexModFireResist", 1), Stack("drinkJarRiverWater", 2), Stack("medicalBandage", 3), Stack("medicalFirstAidKit", 1) };
		npc.Buffs.AddBuff("buffIsOnFire");
		npc.Buffs.AddBuff("ZalroDexResistShock");
		npc.Health = 85;
		// Health is 85, with the NPC on fire and holding a shock-resist buff. On this update at
		// tick 100, the fire-resist mod in the container is expected to replace the shock resist,
		// put out the fire and add a temporary fire resist.
		GameTimer.Instance.ticks = 100;
		npc.OnUpdateLive();
		Assert.True(npc.Buffs.HasBuff("ZalroDexResistFire"));
		Assert.False(npc.Buffs.HasBuff("ZalroDexResistShock"));
		Assert.False(npc.Buffs.HasBuff("buffIsOnFire"));
		Assert.True(npc.Buffs.HasBuff("ZalroDexTempResistFire"));
		// One of the two river-water jars is used.
		Assert.Equal(1, ItemStack.CountIn(npc.lootContainer.items, ItemClass.GetItem("drinkJarRiverWater")));
		// 15 missing: a bandage, not the kit.
		Assert.True(npc.Buffs.HasBuff("ZalroDexMedicalBandageTrigger"));
		Assert.Equal(2, ItemStack.CountIn(npc.lootContainer.items, ItemClass.GetItem("medicalBandage")));
		Assert.Equal(1, ItemStack.CountIn(npc.lootContainer.items, ItemClass.GetItem("medicalFirstAidKit")));

		// Dead, it stays until its bag was opened and emptied.
		var dead = Npc(world, 81, "npc");
		// A dead NPC whose container was touched but still holds a bandage is not unloaded. Once
		// the container is emptied, it is unloaded and its container is set to null.
		dead.bDead = true;
		dead.lootContainer.items = new[] { Stack("medicalBandage", 1) };
		dead.lootContainer.bTouched = true;
		dead.OnUpdateLive();
		Assert.False(dead.markedForUnload);
		dead.lootContainer.items = ItemStack.CreateArray(1);
		dead.OnUpdateLive();
		Assert.True(dead.markedForUnload);
		Assert.Null(dead.lootContainer);
	}

	[Fact]
	public void Npc_PickedUpAsItem_AndRestoredFromIt()
	{
		World world = NpcWorld();
		// The "PickUpItem" class property names the item the NPC becomes when it is collected.
		var npc = Npc(world, 90, "npc", ("PickUpItem", "npcTestCarried"));
		npc.SetEntityName("Dora");
		npc.Buffs.SetCustomVar("$varNumKills", 12f);
		npc.Buffs.SetCustomVar("$FR_NPC_Level", 3f);
		npc.Stats.Health.Value = 70f;
		var player = world.Spawn<EntityPlayerLocal>(7);
		ItemValue carried = new ItemValue(TestWorld.Item("npcTestCarried").Id);
		// Collecting for player 7 puts one carried item in the inventory. Id 99 has no player, and
		// the call only has to return.
		npc.Collect(7);
		Assert.Equal(1, player.inventory.GetItemCount(carried));
		npc.Collect(99);
		// With a one-slot inventory already holding bread and an empty bag, the collected item is
		// expected to be dropped into the world instead.
		player.inventory.items = new[] { Stack("npcTestBread", 1) };
		player.bag.items = new ItemStack[0];
		npc.Collect(7);
		Assert.Contains(GameManager.Instance.ItemsDropped, d => d.stack.itemValue.type == carried.type);

		// The item value is expected to carry the name "Dora", 12 kills and level 3 to another
		// NPC, along with a name-change package sent over the connection manager.
		ItemValue item = npc.GetItemValue(carried.Clone());
		var back = Npc(world, 91, "npc");
		back.SetItemValue(item);
		Assert.Equal("Dora", back.EntityName);
		Assert.Equal(12f, back.Buffs.GetCustomVar("$varNumKills"));
		Assert.Equal(3f, back.Buffs.GetCustomVar("$FR_NPC_Level"));
		Assert.Contains(ConnectionManager.Instance.Sent, p => p.package is NetPackageChangeNPCName);
		// Health of 70 is restored only once the coroutines run, and the "$tempHealth" variable
		// used to stage it is then removed.
		GameManager.Instance.RunCoroutines();
		Assert.Equal(70, back.Health);
		Assert.False(back.Buffs.HasCustomVar("$tempHealth"));
	}

	[Fact]
	public void Npc_SavesAndLoads()
	{
		World world = NpcWorld();
		var npc = Npc(world, 100, "npc");
		npc.Health = 64;
		npc.bMine = true;
		npc.strSerialize = "resourceWood|4";
		npc.lootDropEntityClass = "npcTestBag";
		npc.otherTags = "cook";
		world.worldTime = 2000;
		var stream = new MemoryStream();
		// The NPC is written and then read into a second NPC that was built the same way.
		npc.Write(new BinaryWriter(stream), false);
		var loaded = Npc(world, 101, "npc");
		stream.Position = 0;
		loaded.Read(1, new BinaryReader(stream));
		Assert.Equal(64, loaded.Health);
		// The loaded NPC is expected to report a HideDuration of 100, an unset bRepair,
		// "$updateStats" of 1 and the "delayPickup" buff, alongside the written fields.
		Assert.Equal(100f, loaded.HideDuration);
		Assert.True(loaded.bMine);
		Assert.False(loaded.bRepair);
		Assert.Equal("resourceWood|4", loaded.strSerialize);
		Assert.Equal("npcTestBag", loaded.lootDropEntityClass);
		Assert.Equal("cook", loaded.otherTags);
		Assert.Equal(1f, loaded.Buffs.GetCustomVar("$updateStats"));
		Assert.True(loaded.Buffs.HasBuff("delayPickup"));

		// A save from before the later fields loads them empty; a second load stages its health.
		var old = new MemoryStream();
		var writer = new BinaryWriter(old);
		// A plain EntityAlive record followed by the integer 55 stands for a save without the
		// later fields. Reading it gives 55 health, empty strSerialize and otherTags, and 55
		// staged in "$tempHealth".
		new EntityAlive { entityId = 101 }.Write(writer, false);
		writer.Write(55);
		old.Position = 0;
		loaded.Read(1, new BinaryReader(old));
		Assert.Equal(55, loaded.Health);
		Assert.Equal("", loaded.strSerialize);
		Assert.Equal("", loaded.otherTags);
		Assert.Equal(55f, loaded.Buffs.GetCustomVar("$tempHealth"));
	}

	[Fact]
	public void Npc_EachTick_AgesLevelsAndArmsItself()
	{
		World world = NpcWorld();
		// An unhired NPC lives two days, gaining levels from its kills meanwhile.
		var stranger = Npc(world, 110, "npc");
		stranger.Buffs.SetCustomVar("$varNumKills", 200f);
		// At a world time of 4 × 24000, the day recorded in "$OriginalDayAlive" is 4. With 200
		// kills, the level is expected to be 2.
		world.worldTime = 4 * 24000UL;
		Time.time = 6f;
		stranger.OnUpdateLive();
		Assert.Equal(4f, stranger.Buffs.GetCustomVar("$OriginalDayAlive"));
		Assert.Equal(2f, stranger.Buffs.GetCustomVar("$FR_NPC_Level"));
		// At 5 × 24000, the next update at time 12 removes the unhired NPC from the world.
		world.worldTime = 5 * 24000UL;
		Time.time = 12f;
		stranger.OnUpdateLive();
		Assert.Null(world.GetEntity(110));

		// A temporary one is sent off after its DespawnAfter steps of 20 ticks.
		var temp = Npc(world, 111, "npc,temp", ("DespawnAfter", "2"));
		GameTimer.Instance.ticks = 20;
		temp.OnUpdateLive();
		Assert.False(temp.Buffs.HasBuff("ZalroDexDespawnEntity"));
		GameTimer.Instance.ticks = 40;
		temp.OnUpdateLive();
		Assert.True(temp.Buffs.HasBuff("ZalroDexDespawnEntity"));

		// A survivor someone talked to takes up its class's gun while it has the ammo.
		var survivor = Npc(world, 112, "npc,survivor", ("WeaponType", "PistolUser"));
		// The children named "Pistol" and "RightWeapon" are the models the test expects to be
		// attached as the right-hand item for the gun and for bare hands.
		var pistolModel = new GameObject("Pistol");
		var handModel = new GameObject("RightWeapon");
		survivor.transform.children.Add(pistolModel.transform);
		survivor.transform.children.Add(handModel.transform);
		// The interacted flag, an empty hand in slot 0, the registered gun and 30 rounds in the
		// container together lead the update to equip the gun. The ammo moves to inventory slot 1,
		// the "PistolUser" buff and animator int are set, and the pistol model is attached.
		survivor.Buffs.SetCustomVar("NPCInteractedFlag", 1f);
		survivor.inventory.items[0] = Stack("meleeNPCEmptyHand", 1);
		TestWorld.Item("gunNPCPistol");
		survivor.lootContainer.items = new[] { Stack("ammo9mmBulletBall", 30) };
		survivor.OnUpdateLive();
		Assert.Equal("gunNPCPistol", survivor.inventory.holdingItem.GetItemName());
		Assert.Equal("ammo9mmBulletBall", survivor.inventory.items[1].itemValue.ItemClass.GetItemName());
		Assert.True(survivor.Buffs.HasBuff("PistolUser"));
		Assert.Equal(1, survivor.emodel.avatarController.ints["PistolUser"]);
		Assert.Same(pistolModel.transform, survivor.emodel.rightHandItem);

		// Out of ammo, with ammo supply on, it goes back to its bare hands.
		survivor.Buffs.SetCustomVar("$varZalroDexSupplyAmmo", 1f);
		survivor.lootContainer.items = ItemStack.CreateArray(1);
		survivor.OnUpdateLive();
		Assert.Equal("meleeNPCEmptyHand", survivor.inventory.holdingItem.GetItemName());
		Assert.False(survivor.Buffs.HasBuff("PistolUser"));
		Assert.True(survivor.Buffs.HasBuff("EmptyHandUser"));
		Assert.Same(handModel.transform, survivor.emodel.rightHandItem);
	}

	[Fact]
	public void Npc_RangedAimsAtABodyPart_OrMisses()
	{
		World world = NpcWorld();
		var npc = Npc(world, 120, "npc,ranged", ("EyeHeight", "1.6"));
		// The accuracy modifier is a static string setting and is restored at the end of the fact.
		// The transform is aligned with position so aiming starts from the NPC's place.
		RebirthVariables.customRangedNPCAccuracyModifier = "100";
		npc.transform.position = npc.position;
		ItemClass gun = TestWorld.Item("npcTestRifle");
		// A magazine of 1 and a delay of 1 second are expected to give numMagazineSize 1 and 60
		// rounds per minute.
		gun.Actions[1] = new ItemActionRanged { BulletsPerMagazine = 1, Delay = 1f };
		npc.inventory.items[0] = new ItemStack(new ItemValue(gun.Id), 1);
		npc.Buffs.SetCustomVar("$FR_NPC_Level", 10f);
		var zombie = world.Spawn<EntityZombie>(121);
		zombie.gameObject = new GameObject("zombie");
		// Every body part sits at (5,61,0), so any part chosen gives the same aim.
		foreach (string tag in new[] { "E_BP_Head", "E_BP_Body", "E_BP_LArm", "E_BP_RArm", "E_BP_LLeg", "E_BP_RLeg" })
		{
			var part = new GameObject(tag) { tag = tag };
			part.AddComponent<BoxCollider>();
			part.transform.position = new Vector3(5f, 61f, 0f);
			zombie.transform.children.Add(part.transform);
		}

		// Without a target it looks ahead.
		Assert.Equal(new Vector3(0f, 0f, 1f), npc.GetLookVector());
		npc.attackTarget = zombie;
		// From the NPC at (0,60,0) with an eye height of 1.6, the eye is at 61.6. The vector to a
		// part at (5,61,0) is therefore (5,-0.6,0). It is compared with == rather than
		// Assert.Equal, so Vector3's own equality applies.
		Assert.True(npc.GetLookVector() == new Vector3(5f, -0.6f, 0f));
		Assert.Equal(1, npc.numMagazineSize);
		Assert.Equal(60f, npc.roundsPerMinute);

		// With no accuracy at all, every shot goes over the target.
		RebirthVariables.customRangedNPCAccuracyModifier = "0";
		// The finally block puts the modifier back to "100" even when the assertion fails, because
		// the setting is static and shared with other facts.
		try
		{
			Assert.Equal(new Vector3(0f, 100f, 0f), npc.GetLookVector());
		}
		finally
		{
			RebirthVariables.customRangedNPCAccuracyModifier = "100";
		}
	}
}
