using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The mod's entities as the host drives them: the chase task, the vehicle and the NPC.</summary>
public class EntityTests
{
	static EAIApproachAndAttackTargetSDX ChaseTask(EntityAlive _entity, string _classes)
	{
		var task = new EAIApproachAndAttackTargetSDX();
		task.Init(_entity);
		var data = new DictionarySave<string, string>();
		data.Add("class", _classes);
		task.SetData(data);
		return task;
	}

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
		nearer.IsSpectator = true;
		var dead = world.Spawn<EntityPlayer>(5);
		dead.position = new Vector3(1f, 0f, 0f);
		dead.Health = 0;

		var task = ChaseTask(zombie, "NoSuchEntity,5,EntityPlayer,30");
		Assert.True(task.CanExecute());
		Assert.Same(near, zombie.GetAttackTarget());
		Assert.Equal(200, zombie.attackTargetTime);

		// A revenge target comes first, but an animal is no class the task chases.
		var rabbit = world.Spawn<EntityAnimalRabbit>(6);
		zombie.SetRevengeTarget(rabbit);
		Assert.False(task.CanExecute());
		zombie.SetRevengeTarget(null);

		// A companion (it has a leader) leaves its targets to its orders.
		zombie.Buffs.SetCustomVar("$Leader", 3f);
		Assert.False(task.CanExecute());
	}

	[Fact]
	public void ChaseTask_ApproachesThenAttacks()
	{
		World world = TestWorld.Start();
		var zombie = world.Spawn<EntityZombie>(1);
		zombie.inventory.bareHandItem.Actions[0] = new ItemAction { Range = 1.5f };
		var player = world.Spawn<EntityPlayer>(2);
		player.position = new Vector3(10f, 0f, 0f);
		zombie.seen.Add(player);
		var task = ChaseTask(zombie, "EntityPlayer,30");
		Assert.True(task.CanExecute());
		task.Start();

		task.Update();
		Assert.Equal(player.position, zombie.navigator.getPath().GetEndPos());
		Assert.Equal(player.getHeadPosition(), zombie.lookPosition);
		Assert.Equal(0, zombie.attacksDone);

		// In reach it stops and attacks once its timeout has run out.
		player.position = new Vector3(1f, 0f, 0f);
		for (int i = 0; i < 6; i++)
		{
			task.Update();
		}
		Assert.Null(zombie.navigator.getPath());
		Assert.Equal(1, zombie.attacksDone);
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
		var task = ChaseTask(zombie, "EntityPlayer,0.06");
		var blocking = new EAIBlockingTargetTask();
		zombie.aiManager.targetTasks.Add(blocking);
		Assert.True(task.CanExecute());
		task.Start();
		Assert.Equal(new Vector3(2f, 0f, 0f), zombie.ChaseReturnLocation);
		zombie.position = new Vector3(8f, 0f, 0f);

		task.Update();
		task.Update();
		Assert.Null(zombie.GetAttackTarget());
		Assert.True(blocking.canExecute);
		Assert.True(task.Continue());

		task.Update();
		Assert.Equal(new Vector3(2f, 0f, 0f), zombie.navigator.getPath().GetEndPos());

		zombie.position = new Vector3(2.2f, 0.5f, 0f);
		task.Update();
		Assert.Equal(new Vector3(2f, 0.5f, 0f), zombie.position);
		Assert.False(task.Continue());
		task.Reset();
		Assert.False(blocking.canExecute);
	}

	static EntityVehicleRebirth Truck(World _world)
	{
		var ec = new EntityClass { entityClassName = "vehicleTestTruck" };
		ec.Properties.Values["VehicleType"] = "testTruck";
		EntityClass.list.Add(9001, ec);
		RebirthVariables.localVehicleTypes["testTruck"] = new List<RepairableVehicleSlotsEnum> { RepairableVehicleSlotsEnum.Battery, RepairableVehicleSlotsEnum.Engine, RepairableVehicleSlotsEnum.Wheels };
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
		Assert.Equal(800, truck.Health);

		// Only a single placeholder part grows into the type's slots.
		truck.OnAddedToWorld();
		Assert.Empty(truck.itemValues);
		truck.itemValues = new[] { ItemValue.None };
		truck.OnAddedToWorld();
		Assert.Equal(3, truck.itemValues.Length);
		Assert.All(truck.itemValues, v => Assert.True(v.IsEmpty()));

		truck.wheels = new[] { new EntityDriveable.Wheel(), new EntityDriveable.Wheel(), new EntityDriveable.Wheel(), new EntityDriveable.Wheel() };
		truck.wheelDir = 20f;
		truck.UpdateWheelsSteering();
		Assert.Equal(new[] { 20f, 20f, 0f, 0f }, System.Array.ConvertAll(truck.wheels, w => w.wheelC.steerAngle));
		truck.wheels = new[] { new EntityDriveable.Wheel(), new EntityDriveable.Wheel() };
		truck.wheels[1].wheelC.steerAngle = 5f;
		truck.UpdateWheelsSteering();
		Assert.Equal(new[] { 20f, 0f }, System.Array.ConvertAll(truck.wheels, w => w.wheelC.steerAngle));

		truck.itemValues[1] = new ItemValue(TestWorld.Item("vehicleTestEngine").Id) { Quality = 4 };
		truck.OilPerc = 0.5f;
		truck.bodyDurability = 300f;
		truck.maxBodyDurability = 1000f;
		truck.Health = 650;
		truck.Buffs.SetCustomVar("$autoLoot", 1f);
		var stream = new MemoryStream();
		truck.Write(new BinaryWriter(stream), false);
		stream.Position = 0;
		var loaded = new EntityVehicleRebirth();
		loaded.Read(1, new BinaryReader(stream));
		Assert.Equal(650, loaded.Health);
		Assert.Equal(4, loaded.itemValues[1].Quality);
		Assert.Equal(0.5f, loaded.OilPerc);
		Assert.Equal(300f, loaded.bodyDurability);
		Assert.Equal(1000f, loaded.maxBodyDurability);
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
		var ownerId = new PlatformUserIdentifierAbs { ReadablePlatformUserIdentifier = "owner" };
		GameManager.Instance.persistentPlayers.Players[ownerId] = new PersistentPlayerData { UserIdentifier = ownerId, EntityId = 7 };
		truck.owner = ownerId;
		ItemClass nails = TestWorld.Item("vehicleTestNails");
		ItemClass cloth = TestWorld.Item("vehicleTestCloth");
		var backpackClass = new EntityClass { entityClassName = "BackpackNPC" };
		EntityClass.list.Add(9002, backpackClass);

		EntityLootContainer Drop(int _id, Vector3 _pos, int _entityClass, params ItemStack[] _items)
		{
			var drop = world.Spawn<EntityLootContainer>(_id);
			drop.position = _pos;
			drop.entityClass = _entityClass;
			drop.lootContainer = new TileEntityLootContainer(null) { items = _items };
			return drop;
		}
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
		truck.Update();
		Assert.Equal(15, truck.bag.GetItemCount(new ItemValue(nails.Id)));
		Assert.Equal(2, truck.bag.GetItemCount(new ItemValue(cloth.Id)));
		Assert.Null(world.GetEntity(60));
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
}
