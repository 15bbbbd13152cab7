/*
 * Exercises patched game behaviour: buff updates and buff handling on death, a drone's ally check,
 * companion group removal, move helper jumping and walking, sending to the server, vehicle
 * headlights and broken parts, dropped item meshes, turret targeting, cleanup when a client
 * disconnects, projectile collisions and damage XP. Each test builds entities by hand or through
 * TestWorld.Start and Spawn, drives one method and asserts on fields, fired events, log lines or
 * sent packages. BuffManager, EntityClass.list, GamePrefs, RebirthVariables and RebirthManager are
 * static, so several tests remove what they add in finally blocks or at their end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EntityPatchTests
{
	[Fact]
	public void BuffUpdate_StartsUpdatesFinishesAndDropsInvalid()
	{
		BuffManager.AddBuff(new BuffClass("testBuffShown"));
		BuffManager.AddBuff(new BuffClass("testBuffHidden") { Hidden = true });
		BuffManager.AddBuff(new BuffClass("testBuffShort"));
		var target = new EntityAlive();
		var entity = new EntityAlive { attackTarget = target };
		entity.Buffs.AddBuff("testBuffShown");
		entity.Buffs.AddBuff("testBuffHidden");
		// testBuffUnknown has no registered class.
		entity.Buffs.AddBuff("testBuffUnknown");
		// testBuffShort is added with 0.05 as its last argument; it survives the first 0.05 update
		// and finishes on the second.
		entity.Buffs.AddBuff("testBuffShort", -1, true, false, 0.05f);

		entity.Buffs.Update(0.05f);

		// The first update keeps the known buffs in order and drops the unknown one.
		Assert.Equal(new[] { "testBuffShown", "testBuffHidden", "testBuffShort" }, entity.Buffs.ActiveBuffs.ConvertAll(b => b.BuffName));
		// A hidden buff stays active and still gets update events, but it is left out of
		// ShownBuffs.
		Assert.Equal(new[] { "testBuffShown", "testBuffShort" }, entity.Stats.ShownBuffs.ConvertAll(b => b.BuffName));
		// BuffsAdded holds one entry for each of the three kept buffs.
		Assert.Equal(3, entity.BuffsAdded.Count);
		Assert.Contains((MinEventTypes.onSelfBuffUpdate, "testBuffHidden"), entity.Buffs.FiredEvents);
		// The event context's Other is the entity's attack target.
		Assert.Same(target, entity.MinEventContext.Other);

		entity.Buffs.Update(0.05f);

		Assert.Equal(new[] { "testBuffShown", "testBuffHidden" }, entity.Buffs.ActiveBuffs.ConvertAll(b => b.BuffName));
		// Finishing fires onSelfBuffFinish and onSelfBuffRemove, and the buff leaves both the
		// active and the shown list.
		Assert.Contains((MinEventTypes.onSelfBuffFinish, "testBuffShort"), entity.Buffs.FiredEvents);
		Assert.Contains((MinEventTypes.onSelfBuffRemove, "testBuffShort"), entity.Buffs.FiredEvents);
		Assert.Equal(new[] { "testBuffShown" }, entity.Stats.ShownBuffs.ConvertAll(b => b.BuffName));
	}

	[Fact]
	public void DroneAlly_NoTargetCountsAsAlly()
	{
		var drone = new EntityDrone { belongsPlayerId = 5 };
		// A null target counts as an ally; a player is an ally only when its entity id equals
		// belongsPlayerId, 5.
		Assert.True(drone.isAlly(null));
		Assert.True(drone.isAlly(new EntityPlayer { entityId = 5 }));
		Assert.False(drone.isAlly(new EntityPlayer { entityId = 6 }));
	}

	[Fact]
	public void CompanionGroupRemove_FirstMatchingIdOnly_AlwaysRaisesChanged()
	{
		var first = new EntityNPC { entityId = 3 };
		// Two members share entity id 3 so the test can show that only one of them is removed.
		var second = new EntityNPC { entityId = 3 };
		var other = new EntityNPC { entityId = 4 };
		var group = new CompanionGroup();
		group.MemberList.AddRange(new EntityAlive[] { first, other, second });
		int changed = 0;
		group.OnGroupChanged = () => changed++;

		// Removal matches by entity id, not by reference: a new object with id 3 removes only the
		// first member.
		group.Remove(new EntityNPC { entityId = 3 });
		Assert.Equal(new EntityAlive[] { other, second }, group.MemberList);
		// Id 9 is not in the group, so nothing is removed, yet OnGroupChanged still fires, making
		// two calls in all.
		group.Remove(new EntityNPC { entityId = 9 });
		Assert.Equal(2, group.MemberList.Count);
		Assert.Equal(2, changed);
	}

	[Fact]
	public void MoveHelperJump_TowardSeenAttackTarget_NotWhileClimbing()
	{
		var target = new EntityAlive { position = new Vector3(10f, 0f, 0f) };
		var entity = new EntityAlive { attackTarget = target };
		// IsBlocked starts true so the test can see a jump clear it.
		var helper = new EntityMoveHelper(entity) { moveToPos = new Vector3(0f, 0f, 10f), IsBlocked = true };

		helper.StartJump(true, 2f, 1f);
		// Without a seen attack target the jump aims at moveToPos; (0, 0, 10) lies along +z, a yaw
		// of 0.
		Assert.Equal(new Vector3(0f, 0f, 10f), helper.JumpToPos);
		Assert.Equal(0f, helper.jumpYaw, 3);

		// Jumping is cleared before each further call so the asserts on it reflect that call
		// alone.
		entity.Jumping = false;
		entity.seen.Add(target);
		helper.StartJump(true, 2f, 1f);
		// Once the target is seen the jump aims at it instead: (10, 0, 0) lies along +x, a yaw of
		// 90, and the first StartJump argument, 2, becomes jumpDistance.
		Assert.Equal(target.position, helper.JumpToPos);
		Assert.Equal(90f, helper.jumpYaw, 3);
		Assert.True(entity.Jumping);
		Assert.Equal(2f, entity.jumpDistance);
		Assert.False(helper.IsBlocked);

		entity.Jumping = false;
		entity.Climbing = true;
		helper.JumpToPos = Vector3.zero;
		// While climbing no jump starts and JumpToPos keeps the zero it was given.
		helper.StartJump(true, 2f, 1f);
		Assert.False(entity.Jumping);
		Assert.Equal(Vector3.zero, helper.JumpToPos);
	}

	/// <summary>
	/// Counts each ProcessPackage call in a static field that the test resets before sending.
	/// </summary>
	class CountedPackage : NetPackage
	{
		public static int Processed;

		public override void ProcessPackage(World _world, GameManager _callbacks) => Processed++;
	}

	[Fact]
	public void SendToServer_QueuesOnChannelConnection_DropsWithoutOne()
	{
		var connections = new ConnectionManager();
		CountedPackage.Processed = 0;
		// Both packages are processed, but only the call passing true flushes.
		connections.SendToServer(new CountedPackage(), true);
		connections.SendToServer(new CountedPackage());
		Assert.Equal(2, CountedPackage.Processed);
		Assert.Equal(1, connections.Flushes);

		// With no connection in slot 0 the package is not processed and its PackageId, 77, is
		// logged.
		connections.connectionToServer[0] = null;
		connections.SendToServer(new CountedPackage { PackageId = 77 }, true);
		Assert.Equal(2, CountedPackage.Processed);
		Assert.Contains("Can not queue package for server: Package ID: 77", Log.Lines);
	}

	/// <summary>
	/// Builds a vehicle part value from a test item with the given quality, maximum uses and uses
	/// spent.
	/// </summary>
	static ItemValue Part(string name, int quality, int maxUses, float used)
	{
		return new ItemValue(TestWorld.Item(name).Id) { Quality = (ushort)quality, MaxUseTimes = maxUses, UseTimes = used };
	}

	[Fact]
	public void Headlights_FollowQualityAndDurabilityOfHeadlightParts()
	{
		var truck = new EntityVehicleRebirth();
		truck.vehicle.health = 100;
		var headlight = new VPHeadlight(truck.vehicle);
		var left = new GameObject("HeadlightLeft").AddComponent<Light>();
		left.name = "HeadlightLeft";
		var right = new GameObject("HeadlightRight").AddComponent<Light>();
		right.name = "headlight_RIGHT";
		headlight.lights.AddRange(new[] { left, right });
		headlight.SetOn(true);
		// Slot 0 holds a fresh quality 6 headlight, slot 1 a quality 3 one with 50 of its 100 uses
		// spent, and slot 2 is empty.
		truck.itemValues = new[] { Part("resourceHeadlight", 6, 100, 0f), Part("resourceHeadlight", 3, 100, 50f), ItemValue.None };

		headlight.Update(0.05f);
		Assert.Equal(1.25f, left.intensity, 4);
		Assert.Equal(47.5f, left.range, 4);
		Assert.Equal(0.85f, right.intensity, 4);
		Assert.Equal(43.75f, right.range, 4);

		headlight.lights.Remove(right);
		// Using up the second part changes the left light's intensity from 1.25 to 0.25 + 0.425 +
		// 0.5 = 1.175, so that light depends on the second part as well.
		truck.itemValues[1] = Part("resourceHeadlight", 3, 100, 100f);
		headlight.Update(0.05f);
		Assert.Equal(0.25f + 0.5f * 0.85f + 0.5f, left.intensity, 4);
		// One usable headlight part keeps the lights on.
		Assert.True(headlight.isOn);

		// With a battery in slot 0 and the slot 1 headlight used up, no usable headlight is left
		// and the lights switch off.
		truck.itemValues[0] = Part("testBattery", 6, 100, 0f);
		headlight.Update(0.05f);
		Assert.False(headlight.isOn);

		// A plain EntityVehicle's light follows vehicle health: it stays on at 100 and goes off at
		// 0.
		var jeep = new EntityVehicle();
		jeep.vehicle.health = 100;
		var plain = new VPHeadlight(jeep.vehicle);
		plain.SetOn(true);
		plain.Update(0.05f);
		Assert.True(plain.isOn);
		jeep.vehicle.health = 0;
		plain.Update(0.05f);
		Assert.False(plain.isOn);
	}

	[Fact]
	public void VehiclePartBroken_AtNoHealthOrWhileDrivenWithRequiredPartMissingOrWorn()
	{
		var ec = new EntityClass { entityClassName = "vehicleTestJeep" };
		// Class 9201, of VehicleType Car, backs the jeep below and is removed again in finally.
		ec.Properties.Values["VehicleType"] = "Car";
		EntityClass.list.Add(9201, ec);
		try
		{
			var jeep = new EntityVehicleRebirth { entityClass = 9201 };
			jeep.vehicle.health = 100;
			var part = new VehiclePart(jeep.vehicle);
			// Battery, engine, fuel tank, wheels, two headlights, seat.
			jeep.itemValues = new[] { ItemValue.None, ItemValue.None, ItemValue.None, ItemValue.None, ItemValue.None, ItemValue.None, ItemValue.None };
			// With no driver, empty slots do not break the vehicle.
			Assert.False(part.IsBroken());

			jeep.driver = new EntityPlayer();
			// Once the vehicle is driven, missing required parts break it.
			Assert.True(part.IsBroken());
			jeep.itemValues[0] = Part("resourceBattery", 3, 100, 20f);
			jeep.itemValues[2] = Part("resourceFuelTank", 3, 100, 20f);
			jeep.itemValues[3] = Part("resourceWheels", 3, 100, 20f);
			jeep.itemValues[1] = Part("resourceEngine", 3, 100, 100f);
			// Battery, fuel tank and wheels have 20 of 100 uses spent, but the engine has spent
			// all 100, and that still counts as broken.
			Assert.True(part.IsBroken());
			// Headlights and seat may stay empty.
			jeep.itemValues[1] = Part("resourceEngine", 3, 100, 20f);
			Assert.False(part.IsBroken());

			jeep.vehicle.health = 0;
			// No health breaks it even with every required part fitted.
			Assert.True(part.IsBroken());
		}
		finally
		{
			EntityClass.list.Remove(9201);
		}
	}

	/// <summary>
	/// Spawns a dropped item with its collider disabled so the test can see createMesh enable it;
	/// the default ownerId of -1 is used for items that go back to nobody.
	/// </summary>
	static EntityItem Dropped(World world, int id, ItemValue itemValue, int count, int ownerId = -1)
	{
		var item = new GameObject("item" + id).AddComponent<EntityItem>();
		item.gameObject.AddComponent<Collider>().enabled = false;
		item.entityId = id;
		item.itemStack = new ItemStack(itemValue, count);
		item.OwnerId = ownerId;
		world.SpawnEntityInWorld(item);
		return item;
	}

	[Fact]
	public void ItemMesh_ArrowsGoBackToTheShooter_BlocksTakeDropScale_UnknownItemsDie()
	{
		World world = TestWorld.Start();
		var player = world.Spawn<EntityPlayer>(1);
		ItemValue arrow = new ItemValue(TestWorld.Item("ammoArrowStone").Id);

		EntityItem nothing = Dropped(world, 10, ItemValue.None, 1);
		nothing.createMesh();
		// An item with id 0 gets no mesh: the entity is marked dead and the id is logged.
		Assert.True(nothing.bDead);
		Assert.Contains("Could not create item with id 0", Log.Lines);

		// In single player an arrow owned by entity 1 goes straight into that player's bag as 3
		// arrows, and the dropped entity dies.
		ConnectionManager.Instance.IsSinglePlayer = true;
		EntityItem shot = Dropped(world, 11, arrow, 3, 1);
		shot.createMesh();
		Assert.True(shot.bDead);
		Assert.Equal(3, player.bag.GetItemCount(arrow));

		ConnectionManager.Instance.IsSinglePlayer = false;
		EntityItem served = Dropped(world, 12, arrow, 3, 1);
		served.createMesh();
		// Otherwise a NetPackageAddPlayerItem is sent, and the bag ends with 3 + 3 = 6 arrows.
		Assert.Contains(ConnectionManager.Instance.Sent, sent => sent.package is NetPackageAddPlayerItem);
		Assert.Equal(6, player.bag.GetItemCount(arrow));

		EntityItem lying = Dropped(world, 13, arrow, 2);
		lying.createMesh();
		// Without an owner the item stays in the world, its mesh is the item transform's object
		// and its collider is switched on.
		Assert.False(lying.bDead);
		Assert.True(lying.bMeshCreated);
		Assert.Same(lying.itemTransform.gameObject, lying.meshGameObject);
		Assert.True(lying.GetComponent<Collider>().enabled);

		Block crate = TestWorld.Block<Block>("testDropCrate");
		// The block's DropScale of 0.5 becomes the dropped item's local scale on every axis.
		crate.Properties.Values["DropScale"] = "0.5";
		// Looking the item class up first reuses an earlier registration.
		ItemClass crateItem = ItemClass.GetItemClass("testDropCrate") ?? ItemClass.Register("testDropCrate", new ItemClassBlock());
		EntityItem block = Dropped(world, 14, new ItemValue(crateItem.Id), 1);
		block.createMesh();
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), block.itemTransform.localScale);
	}

	[Fact]
	public void TurretTargets_ConeDeadAndKinds_PlayersByKillingMode_ThenFactionStanding()
	{
		World world = TestWorld.Start();
		Block turretBlock = TestWorld.Block<Block>("testTurretBlock");
		// The turret block's faction is whiteriver; a zombie's class faction is compared with it
		// at the end.
		turretBlock.Properties.Values["Faction"] = "whiteriver";
		world.SetBlockRPC(Vector3i.zero, new BlockValue(turretBlock.blockID));
		var owner = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "owner" };
		var friend = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "friend" };
		var players = GameManager.Instance.GetPersistentPlayerList();
		// The owner is entity 1 and lists the friend, entity 2, in its ACL; entity 3 is a
		// stranger.
		players.Players[owner] = new PersistentPlayerData { UserIdentifier = owner, EntityId = 1, ACL = { friend } };
		players.Players[friend] = new PersistentPlayerData { UserIdentifier = friend, EntityId = 2 };
		var turret = new GameObject("turret").AddComponent<AutoTurretFireController>();
		turret.Cone = new GameObject("cone").transform;
		turret.TileEntity = world.Place(new TileEntityAutoTurret(null) { ownerID = owner }, Vector3i.zero);
		// Spawns an entity at z = -5 unless another z is given.
		T Spawn<T>(int id, float z = -5f) where T : Entity, new()
		{
			T entity = world.Spawn<T>(id);
			entity.position = new Vector3(0f, 0f, z);
			return entity;
		}
		var ownerEntity = Spawn<EntityPlayer>(1);
		var friendEntity = Spawn<EntityPlayer>(2);
		var stranger = Spawn<EntityPlayer>(3);
		var zombie = Spawn<EntityZombieSDX>(4);
		zombie.factionId = 2;
		try
		{
			var behind = Spawn<EntityZombieSDX>(5, 5f);
			// Making the entity at z = +5 the current target shows that an ignored current target
			// is cleared.
			turret.currentEntityTarget = behind;
			Assert.True(turret.shouldIgnoreTarget(behind));
			Assert.Null(turret.currentEntityTarget);
			// A zombie at the default faction is ignored; with faction 2 it becomes a target.
			Assert.True(turret.shouldIgnoreTarget(Spawn<EntityZombieSDX>(6)));
			((EntityAlive)world.GetEntity(6)).factionId = 2;
			Assert.False(turret.shouldIgnoreTarget(world.GetEntity(6)));
			// Supply crates are ignored, and so is a vehicle until a zombie drives it.
			Assert.True(turret.shouldIgnoreTarget(Spawn<EntitySupplyCrate>(7)));
			var car = Spawn<EntityVehicle>(8);
			Assert.True(turret.shouldIgnoreTarget(car));
			car.driver = zombie;
			Assert.False(turret.shouldIgnoreTarget(car));
			Assert.False(turret.shouldIgnoreTarget(zombie));
			((EntityAlive)world.GetEntity(6)).Health = 0;
			// A dead zombie, at 0 health, is ignored.
			Assert.True(turret.shouldIgnoreTarget(world.GetEntity(6)));

			var hire = Spawn<EntityNPC>(9);
			hire.factionId = 3;
			// An NPC of faction 3 is a target until its $Leader is 1, the owner's entity id.
			Assert.False(turret.shouldIgnoreTarget(hire));
			hire.Buffs.SetCustomVar("$Leader", 1f);
			Assert.True(turret.shouldIgnoreTarget(hire));

			turret.TileEntity.TargetZombies = false;
			// With TargetZombies off the zombie is ignored.
			Assert.True(turret.shouldIgnoreTarget(zombie));
			turret.TileEntity.TargetZombies = true;

			GamePrefs.Values[EnumGamePrefs.PlayerKillingMode] = (int)EnumPlayerKillingMode.KillEveryone;
			// Under KillEveryone the owner and the ACL friend are ignored, and so is the stranger
			// at its default faction; at faction 5 the stranger is a target unless TargetStrangers
			// is off.
			Assert.True(turret.shouldIgnoreTarget(ownerEntity));
			Assert.True(turret.shouldIgnoreTarget(friendEntity));
			Assert.True(turret.shouldIgnoreTarget(stranger));
			stranger.factionId = 5;
			Assert.False(turret.shouldIgnoreTarget(stranger));
			turret.TileEntity.TargetStrangers = false;
			Assert.True(turret.shouldIgnoreTarget(stranger));
			// NoKilling ignores the stranger as well.
			GamePrefs.Values[EnumGamePrefs.PlayerKillingMode] = (int)EnumPlayerKillingMode.NoKilling;
			Assert.True(turret.shouldIgnoreTarget(stranger));

			// With the owner's entity unloaded, the zombie's class faction decides: WhiteRiver
			// matches the block's whiteriver despite the case and is ignored, while undead is
			// targeted.
			world.RemoveEntity(1, EnumRemoveEntityReason.Unloaded);
			EntityClass.list.Add(9501, new EntityClass { entityClassName = "testScout" });
			EntityClass.list[9501].Properties.Values["Faction"] = "WhiteRiver";
			zombie.entityClass = 9501;
			Assert.True(turret.shouldIgnoreTarget(zombie));
			EntityClass.list[9501].Properties.Values["Faction"] = "undead";
			Assert.False(turret.shouldIgnoreTarget(zombie));
		}
		finally
		{
			// The shared pref and class are removed even when an assertion fails.
			GamePrefs.Values.Remove(EnumGamePrefs.PlayerKillingMode);
			EntityClass.list.Remove(9501);
		}
	}

	[Fact]
	public void ClientDisconnect_FreesTileEntitiesAndResetsTheLeavingPlayersHires()
	{
		World world = TestWorld.Start();
		// Cleanup starts the test from an empty hire list.
		RebirthManager.Cleanup();
		// Each hire is a spawned EntityNPCRebirth with a guard position, a hire record with the
		// given order and a chunk observer listed under its id.
		EntityNPCRebirth Hire(int id, int playerId, int order)
		{
			var npc = new EntityNPCRebirth { entityId = id, emodel = new EModelBase() }.WithModel();
			world.SpawnEntityInWorld(npc);
			npc.guardPosition = new Vector3(1f, 2f, 3f);
			RebirthManager.AddHire(playerId, id, "hire" + id, "npcTest", Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, order, 0, 0, true);
			RebirthManager.observers.Add(new RebirthManager.chunkObservers(id, GameManager.Instance.AddChunkObserver(Vector3.zero, false, 3, -1)));
			return npc;
		}
		// Player 7 has one hire at each of orders 1, 2 and 0; player 8 has one at order 1.
		var guard = Hire(20, 7, 1);
		var stay = Hire(21, 7, 2);
		var follow = Hire(22, 7, 0);
		var other = Hire(23, 8, 1);
		// Tile entity access is recorded for both players.
		RebirthVariables.accessedTileEntities.Add(new TileEntityOwners { location = new Vector3i(1, 1, 1), owner = 7 });
		RebirthVariables.accessedTileEntities.Add(new TileEntityOwners { location = new Vector3i(2, 1, 1), owner = 8 });
		RebirthVariables.purgePrefabsLoaded = true;
		var leaving = new ClientInfo { entityId = 7 };

		ConnectionManager.Instance.DisconnectClient(leaving);

		Assert.Same(leaving, ConnectionManager.Instance.Disconnected[0]);
		// Only player 8's tile entity access is left, and the purge flag is cleared.
		Assert.Equal(new[] { 8 }, RebirthVariables.accessedTileEntities.ConvertAll(access => access.owner));
		Assert.False(RebirthVariables.purgePrefabsLoaded);
		// Player 7's order 1 hire loses its guard position, gets CurrentOrder 10 and keeps $Leader
		// 7; player 8's hire is untouched.
		Assert.Equal(Vector3.zero, guard.guardPosition);
		Assert.Equal(10f, guard.Buffs.GetCustomVar("CurrentOrder"));
		Assert.Equal(7f, guard.Buffs.GetCustomVar("$Leader"));
		Assert.Equal(new Vector3(1f, 2f, 3f), other.guardPosition);
		// Chunk observers go for player 7's order 1 and 2 hires, leaving the follower 22 and
		// player 8's 23, both in the manager's list and in the game's.
		Assert.Equal(new[] { 22, 23 }, RebirthManager.observers.ConvertAll(observer => observer.entityID));
		Assert.Equal(2, GameManager.Instance.chunkObservers.Count);
		// Player 7's hires are marked not spawned, and every other hire stays spawned.
		Assert.All(RebirthManager.playerHires, hire => Assert.Equal(hire.playerID != 7, hire.playerSpawned));
		// The shared static lists are emptied for other tests.
		RebirthVariables.accessedTileEntities.Clear();
		RebirthManager.Cleanup();
	}

	[Fact]
	public void ProjectileCollision_BlocksAndEntitiesStopIt_StickyArrowsStick_ExplosivesBlow()
	{
		RebirthVariables.customScenario = "none";
		World world = TestWorld.Start();
		// ProjectileMoveScript reads a static GameManager, set here to the test world's.
		ProjectileMoveScript.gameManager = GameManager.Instance;
		var archer = world.Spawn<EntityPlayer>(1);
		var wall = TestWorld.Block<Block>("testArrowWall");
		wall.blockMaterial.SurfaceCategory = "wood";
		// Builds an arrow of the named item, fired by the archer, that moves from one position to
		// another on its next collision check.
		ProjectileMoveScript Shoot(string item, Vector3 from, Vector3 to)
		{
			var arrow = new GameObject("arrow").AddComponent<ProjectileMoveScript>();
			arrow.firingEntity = archer;
			arrow.ProjectileOwnerID = archer.entityId;
			arrow.itemProjectile = TestWorld.Item(item);
			arrow.itemValueProjectile = new ItemValue(arrow.itemProjectile.Id);
			arrow.itemActionProjectile = new ItemActionAttack { damageBlock = 10f, damageEntity = 20f };
			arrow.previousPosition = from;
			arrow.idealPosition = to;
			return arrow;
		}
		var flying = Shoot("ammoArrowStone", new Vector3(0f, 1.5f, 0f), new Vector3(0.02f, 1.5f, 0f));
		flying.checkCollision();
		// A move of only 0.02 leaves previousPosition where it was.
		Assert.Equal(new Vector3(0f, 1.5f, 0f), flying.previousPosition);
		flying.idealPosition = new Vector3(2f, 1.5f, 0f);
		// A clear 2-unit move keeps the arrow flying, advances previousPosition and makes one
		// water check.
		flying.checkCollision();
		Assert.Equal(ProjectileMoveScript.State.flying, flying.state);
		Assert.Equal(new Vector3(2f, 1.5f, 0f), flying.previousPosition);
		Assert.Single(flying.waterCollisionParticles.Checked);

		world.SetBlockRPC(new Vector3i(3, 1, 0), new BlockValue(wall.blockID));
		flying.idealPosition = new Vector3(5f, 1.5f, 0f);
		// Block (3, 1, 0) spans x from 3 to 4, so the move to x = 5 crosses it and the arrow hits,
		// firing events on the item and on the archer.
		flying.checkCollision();
		Assert.Equal(ProjectileMoveScript.State.hit, flying.state);
		Assert.Contains(MinEventTypes.onSelfPrimaryActionEnd, flying.itemProjectile.FiredEvents);
		Assert.Contains(MinEventTypes.onSelfPrimaryActionHit, archer.FiredEvents);
		// A check after the hit still moves previousPosition up to idealPosition.
		flying.checkCollision();
		Assert.Equal(new Vector3(5f, 1.5f, 0f), flying.previousPosition);

		TestWorld.Item("ammoArrowStone").IsSticky = true;
		// Sticky ammo plus the ProjectileSticks effect leave the arrow stuck at the wall's face,
		// at x from 3 to 3.11.
		archer.passiveEffects[PassiveEffects.ProjectileSticks] = 1f;
		var sticking = Shoot("ammoArrowStone", new Vector3(0f, 1.5f, 0f), new Vector3(5f, 1.5f, 0f));
		// The wall is placed again before each shot so every shot meets it.
		world.SetBlockRPC(new Vector3i(3, 1, 0), new BlockValue(wall.blockID));
		sticking.checkCollision();
		Assert.Equal(ProjectileMoveScript.State.stuck, sticking.state);
		Assert.InRange(ProjectileManager.GetProjectile(sticking.ProjectileID).position.x, 3f, 3.11f);

		var bomb = Shoot("ammoArrowExploding", new Vector3(0f, 1.5f, 0f), new Vector3(5f, 1.5f, 0f));
		bomb.itemActionProjectile.Explosion.ParticleIndex = 3;
		world.SetBlockRPC(new Vector3i(3, 1, 0), new BlockValue(wall.blockID));
		bomb.checkCollision();
		Assert.Equal(ProjectileMoveScript.State.hit, bomb.state);
		Vector3 blast = GameManager.Instance.Explosions[0].position;
		// The explosion is recorded near the wall face, at x from 2.89 to 3.01, and the block at
		// that point is air.
		Assert.InRange(blast.x, 2.89f, 3.01f);
		Assert.True(world.GetBlock(World.worldToBlockPos(blast)).isair);

		world.SetBlockRPC(new Vector3i(3, 1, 0), BlockValue.Air);
		// The wall is cleared and a zombie with a model stands where it was.
		var zombie = world.Spawn<EntityZombie>(2, new Vector3(3f, 1f, 0f)).WithModel();
		archer.Progression.SetLevel("ZalroDexPerkBows", 25);
		var iron = Shoot("ammoArrowIron", new Vector3(0f, 1.5f, 0f), new Vector3(5f, 1.5f, 0f));
		TestWorld.Item("ammoArrowIron").IsSticky = true;
		iron.checkCollision();
		// The iron arrow hits the zombie, which becomes the archer's event Other, and sticks on
		// layer 14.
		Assert.Same(zombie, archer.MinEventContext.Other);
		Assert.Equal(ProjectileMoveScript.State.stuck, iron.state);
		Assert.Equal(14, ProjectileManager.GetProjectile(iron.ProjectileID).gameObject.layer);
	}

	[Fact]
	public void MoveHelperUpdate_WalksTurnsAndStops_TallJumpersJumpOnlyIntoAGap()
	{
		World world = TestWorld.Start();
		Block wall = TestWorld.Block<Block>("testMoveWall");
		// Each zombie stands on the ground at (0.5, 1, 0.5) with its helper active toward (5.5, 1,
		// 0.5), straight along +x, a bearing of 90.
		EntityZombieSDX Zombie(int id)
		{
			var zombie = world.Spawn<EntityZombieSDX>(id);
			zombie.position = new Vector3(0.5f, 1f, 0.5f);
			zombie.onGround = true;
			zombie.emodel = new EModelBase();
			zombie.emodel.avatarController.animationWithMotionRunning = true;
			zombie.moveHelper = new EntityMoveHelper(zombie) { IsActive = true, moveToPos = new Vector3(5.5f, 1f, 0.5f) };
			return zombie;
		}
		var walker = Zombie(1);
		EntityMoveHelper helper = walker.moveHelper;
		helper.UpdateMoveHelper();
		// One update turns moveToDir only part of the way, to 13, and forward speed stays at 0.2.
		Assert.Equal(13f, helper.moveToDir, 3);
		Assert.Equal(0.2f, walker.moveForward, 3);
		helper.moveToDir = 90f;
		helper.UpdateMoveHelper();
		// Facing the bearing, forward speed is 1 and motion heads along +x.
		Assert.Equal(1f, walker.moveForward, 3);
		Assert.True(walker.motion.x > 0f);

		walker.bodyDamage.CurrentStun = EnumEntityStunType.Prone;
		helper.UpdateMoveHelper();
		// A prone stun stops forward movement.
		Assert.Equal(0f, walker.moveForward);
		walker.bodyDamage.CurrentStun = EnumEntityStunType.None;
		walker.position = helper.moveToPos;
		helper.UpdateMoveHelper();
		// Reaching moveToPos deactivates the helper, and so does running out of expiryTicks.
		Assert.False(helper.IsActive);
		helper.IsActive = true;
		helper.expiryTicks = 1;
		helper.UpdateMoveHelper();
		Assert.False(helper.IsActive);

		var grounded = Zombie(3);
		// Without motion-running animation the zombie still moves forward.
		grounded.emodel.avatarController.animationWithMotionRunning = false;
		grounded.moveHelper.UpdateMoveHelper();
		Assert.True(grounded.moveForward > 0f);

		var jumper = Zombie(2);
		// A jump height and size of 2 face a three-block column at x = 1.
		jumper.flMaxJumpHeight = 2f;
		jumper.flMaxJumpSize = 2f;
		foreach (int y in new[] { 1, 2, 3 })
		{
			world.SetBlockRPC(new Vector3i(1, y, 0), new BlockValue(wall.blockID));
		}
		EntityMoveHelper jump = jumper.moveHelper;
		jump.moveToDir = 90f;
		jump.BlockedTime = 0.2f;
		jump.UpdateMoveHelper();
		Assert.True(jump.IsBlocked);
		// The column is measured as 3 high, more than the jump height, so the zombie stays blocked
		// and does not jump.
		Assert.Equal(3f, jump.blockedHeight);
		Assert.False(jumper.Jumping);

		world.SetBlockRPC(new Vector3i(1, 3, 0), BlockValue.Air);
		world.SetBlockRPC(new Vector3i(1, 2, 0), BlockValue.Air);
		jump.obstacleCheckTickDelay = 0;
		jump.UpdateMoveHelper();
		// With the top two blocks gone and obstacleCheckTickDelay at 0, the zombie jumps on this
		// update, is no longer blocked and has a jumpHeightDiff of 0.9.
		Assert.True(jumper.Jumping);
		Assert.False(jump.IsBlocked);
		Assert.Equal(0.9f, jumper.jumpHeightDiff, 3);
	}

	[Fact]
	public void BuffsOnDeath_KillEventsAndBuffRemoval_DamageOverTimeCreditsThePlayer()
	{
		RebirthVariables.customScenario = "none";
		World world = TestWorld.Start();
		// testDeathEnds keeps the default removal on death; the other two are kept on death, the
		// bleed one dealing slashing damage.
		BuffManager.AddBuff(new BuffClass("testDeathEnds"));
		BuffManager.AddBuff(new BuffClass("testDeathStays") { RemoveOnDeath = false });
		BuffManager.AddBuff(new BuffClass("ZalroDexBleedDamageLevel1") { DamageType = EnumDamageTypes.Slashing, RemoveOnDeath = false });
		// The victim class gives 100 experience and names the cvar that feeds the test
		// achievement.
		var zombieClass = new EntityClass { entityClassName = "testDeathZombie", ExperienceValue = 100 };
		zombieClass.Properties.Values["Achievements"] = "$varZalroDexAchievementTestExp";
		EntityClass.list.Add(9801, zombieClass);
		TestWorld.Item("meleeWpnBladeT3Machete").ItemTags = FastTags<TagGroup.Global>.Parse("melee,Knives");
		var player = world.Spawn<EntityPlayerLocal>(1);
		player.Progression.SetLevel("ZalroDexPerkKnives", 0);
		player.Progression.ProgressionValues["craftingKnives"] = new ProgressionValue("craftingKnives") { ProgressionClass = new ProgressionClass { Name = "craftingKnives" } };
		player.Progression.SetLevel("ZalroDexAchievementTest", 0);
		// KeepProgressTables returns the action that puts the progression tables back in finally.
		System.Action restore = TestWorld.KeepProgressTables();
		// Knives progress starts at 0.98, and the achievement reaches level 1 at a value of 1.
		RebirthVariables.localVariables["$varZalroDexKnivesPercUnit"] = 0.98f;
		RebirthVariables.localVariables["$varZalroDexAchievementTestExp"] = 0f;
		RebirthVariables.localConstants["$varZalroDexAchievementTestExpLvl1_Cst"] = 1f;
		// Ascension and rebirth are off for this test and switched back on in finally.
		RebirthVariables.customAscension = false;
		RebirthVariables.customRebirth = false;
		EntityZombieSDX Victim(int id)
		{
			var zombie = world.Spawn<EntityZombieSDX>(id);
			zombie.entityClass = 9801;
			zombie.MinEventContext.Biome = new BiomeDefinition { m_Id = 3, m_sBiomeName = "desert" };
			return zombie;
		}
		try
		{
			var zombie = Victim(2);
			zombie.Buffs.AddBuff("testDeathEnds");
			zombie.Buffs.AddBuff("testDeathStays");
			zombie.Buffs.AddBuff("ZalroDexBleedDamageLevel1", player.entityId);
			zombie.Buffs.ActiveBuffs.ForEach(buff => buff.Started = true);
			// No killer is passed, but the bleed buff was applied by the player.
			zombie.Buffs.OnDeath(null, false, FastTags<TagGroup.Global>.Parse("bleeding"));

			// Only onSelfDied fires, testDeathEnds is removed and the two kept buffs remain.
			Assert.Equal(new[] { MinEventTypes.onSelfDied }, zombie.FiredEvents);
			Assert.Equal(new[] { "testDeathStays", "ZalroDexBleedDamageLevel1" }, zombie.Buffs.ActiveBuffs.ConvertAll(buff => buff.BuffName));
			// The bleed kill credits the player: knives progress rises from 0.98 to 1.03, the
			// knives perk and the achievement reach level 1, and the player is recorded as the
			// killer.
			Assert.Equal(1.03f, RebirthVariables.localVariables["$varZalroDexKnivesPercUnit"], 4);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexPerkKnives").Level);
			Assert.Equal(1, player.Progression.GetProgressionValue("ZalroDexAchievementTest").Level);
			Assert.Equal(player.entityId, zombie.entityThatKilledMeID);

			var trapped = Victim(3);
			// With ETrapHit set and the player passed as killer, onOtherKilled fires before
			// onSelfDied, the player is the context's Other and no kill is awarded.
			trapped.Buffs.SetCustomVar("ETrapHit", 1f);
			trapped.Buffs.AddBuff("ZalroDexBleedDamageLevel1", player.entityId);
			trapped.Buffs.ActiveBuffs[0].Started = true;
			trapped.Buffs.OnDeath(player, false, FastTags<TagGroup.Global>.Parse("bleeding"));
			Assert.Equal(new[] { MinEventTypes.onOtherKilled, MinEventTypes.onSelfDied }, trapped.FiredEvents);
			Assert.Same(player, trapped.MinEventContext.Other);
			Assert.Empty(trapped.killsAwarded);

			var shot = Victim(4);
			shot.Buffs.SetCustomVar("ETrapHit", 1f);
			// With EquipmentHoldingKillXP at 1 and true as the second argument, onBlockKilled
			// fires and the kill is awarded to the player.
			player.passiveEffects[PassiveEffects.EquipmentHoldingKillXP] = 1f;
			shot.Buffs.AddBuff("ZalroDexBleedDamageLevel1", player.entityId);
			shot.Buffs.ActiveBuffs[0].Started = true;
			shot.Buffs.OnDeath(null, true, FastTags<TagGroup.Global>.Parse("bleeding"));
			Assert.Equal(new[] { MinEventTypes.onBlockKilled, MinEventTypes.onSelfDied }, shot.FiredEvents);
			Assert.Equal(new EntityAlive[] { player }, shot.killsAwarded);
		}
		finally
		{
			restore();
			EntityClass.list.Remove(9801);
			RebirthVariables.customAscension = true;
			RebirthVariables.customRebirth = true;
		}
	}

	[Fact]
	public void DamageXP_LocalPlayerGainsExpertise_ServerSendsARemotePlayersToTheirClient()
	{
		World world = TestWorld.Start();
		// The test weapon carries bow tags.
		TestWorld.Item("testBowXP").ItemTags = FastTags<TagGroup.Global>.Parse("ranged,bows");
		var local = world.Spawn<EntityPlayerLocal>(1);
		local.Progression.SetLevel("ZalroDexPerkBows", 0);
		local.Progression.SetLevel("craftingBows", 0);
		var remote = world.Spawn<EntityPlayer>(5);
		System.Action restore = TestWorld.KeepProgressTables();
		try
		{
			RebirthVariables.localVariables["$varZalroDexBowsPercUnit"] = 0.5f;
			// For entity 1, the local player, bows progress rises from 0.5 to 0.52 and is copied
			// into the player's cvar.
			RebirthUtilities.ProcessDamageXP("testBowXP", 3, true, 1, 2, 0, true);
			Assert.Equal(0.52f, RebirthVariables.localVariables["$varZalroDexBowsPercUnit"], 4);
			Assert.Equal(0.52f, local.Buffs.GetCustomVar("$varZalroDexBowsPercUnit"), 4);
			// An empty item name with an unknown weapon name changes nothing.
			RebirthUtilities.ProcessDamageXP("", 3, false, 1, 2, 1, true, "testNoSuchWeapon");
			Assert.Equal(0.52f, RebirthVariables.localVariables["$varZalroDexBowsPercUnit"], 4);

			// For entity 5, a remote player, exactly one NetPackageProcessDamageXP goes to a
			// client rather than the server, and local progress is untouched.
			RebirthUtilities.ProcessDamageXP("testBowXP", 3, false, 5, 2, 1, true);
			var sent = Assert.Single(ConnectionManager.Instance.Sent);
			Assert.IsType<NetPackageProcessDamageXP>(sent.package);
			Assert.False(sent.toServer);
			Assert.Equal(0.52f, RebirthVariables.localVariables["$varZalroDexBowsPercUnit"], 4);
		}
		finally
		{
			// The progression tables are put back even if an assertion fails.
			restore();
		}
	}
}
