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
		entity.Buffs.AddBuff("testBuffUnknown");
		entity.Buffs.AddBuff("testBuffShort", -1, true, false, 0.05f);

		entity.Buffs.Update(0.05f);

		Assert.Equal(new[] { "testBuffShown", "testBuffHidden", "testBuffShort" }, entity.Buffs.ActiveBuffs.ConvertAll(b => b.BuffName));
		Assert.Equal(new[] { "testBuffShown", "testBuffShort" }, entity.Stats.ShownBuffs.ConvertAll(b => b.BuffName));
		Assert.Equal(3, entity.BuffsAdded.Count);
		Assert.Contains((MinEventTypes.onSelfBuffUpdate, "testBuffHidden"), entity.Buffs.FiredEvents);
		Assert.Same(target, entity.MinEventContext.Other);

		entity.Buffs.Update(0.05f);

		Assert.Equal(new[] { "testBuffShown", "testBuffHidden" }, entity.Buffs.ActiveBuffs.ConvertAll(b => b.BuffName));
		Assert.Contains((MinEventTypes.onSelfBuffFinish, "testBuffShort"), entity.Buffs.FiredEvents);
		Assert.Contains((MinEventTypes.onSelfBuffRemove, "testBuffShort"), entity.Buffs.FiredEvents);
		Assert.Equal(new[] { "testBuffShown" }, entity.Stats.ShownBuffs.ConvertAll(b => b.BuffName));
	}

	[Fact]
	public void DroneAlly_NoTargetCountsAsAlly()
	{
		var drone = new EntityDrone { belongsPlayerId = 5 };
		Assert.True(drone.isAlly(null));
		Assert.True(drone.isAlly(new EntityPlayer { entityId = 5 }));
		Assert.False(drone.isAlly(new EntityPlayer { entityId = 6 }));
	}

	[Fact]
	public void CompanionGroupRemove_FirstMatchingIdOnly_AlwaysRaisesChanged()
	{
		var first = new EntityNPC { entityId = 3 };
		var second = new EntityNPC { entityId = 3 };
		var other = new EntityNPC { entityId = 4 };
		var group = new CompanionGroup();
		group.MemberList.AddRange(new EntityAlive[] { first, other, second });
		int changed = 0;
		group.OnGroupChanged = () => changed++;

		group.Remove(new EntityNPC { entityId = 3 });
		Assert.Equal(new EntityAlive[] { other, second }, group.MemberList);
		group.Remove(new EntityNPC { entityId = 9 });
		Assert.Equal(2, group.MemberList.Count);
		Assert.Equal(2, changed);
	}

	[Fact]
	public void MoveHelperJump_TowardSeenAttackTarget_NotWhileClimbing()
	{
		var target = new EntityAlive { position = new Vector3(10f, 0f, 0f) };
		var entity = new EntityAlive { attackTarget = target };
		var helper = new EntityMoveHelper(entity) { moveToPos = new Vector3(0f, 0f, 10f), IsBlocked = true };

		helper.StartJump(true, 2f, 1f);
		Assert.Equal(new Vector3(0f, 0f, 10f), helper.JumpToPos);
		Assert.Equal(0f, helper.jumpYaw, 3);

		entity.Jumping = false;
		entity.seen.Add(target);
		helper.StartJump(true, 2f, 1f);
		Assert.Equal(target.position, helper.JumpToPos);
		Assert.Equal(90f, helper.jumpYaw, 3);
		Assert.True(entity.Jumping);
		Assert.Equal(2f, entity.jumpDistance);
		Assert.False(helper.IsBlocked);

		entity.Jumping = false;
		entity.Climbing = true;
		helper.JumpToPos = Vector3.zero;
		helper.StartJump(true, 2f, 1f);
		Assert.False(entity.Jumping);
		Assert.Equal(Vector3.zero, helper.JumpToPos);
	}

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
		connections.SendToServer(new CountedPackage(), true);
		connections.SendToServer(new CountedPackage());
		Assert.Equal(2, CountedPackage.Processed);
		Assert.Equal(1, connections.Flushes);

		connections.connectionToServer[0] = null;
		connections.SendToServer(new CountedPackage { PackageId = 77 }, true);
		Assert.Equal(2, CountedPackage.Processed);
		Assert.Contains("Can not queue package for server: Package ID: 77", Log.Lines);
	}
}
