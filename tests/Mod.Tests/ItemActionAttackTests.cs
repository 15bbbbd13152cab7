/*
 * Calls ItemActionAttack.Hit directly with fixed damage settings and checks the result first on an
 * entity, then on a block, in one world.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemActionAttackTests
{
	/// <summary>
	/// Only the hit, the hitting entity's id, the two damage amounts and the buffs vary; every
	/// other argument is fixed.
	/// </summary>
	static void Hit(WorldRayHitInfo hitInfo, int attackerId, float blockDamage, float entityDamage, params string[] buffs)
	{
		ItemActionAttack.Hit(hitInfo, attackerId, EnumDamageTypes.Piercing, blockDamage, entityDamage, 1f, 1f, 0f, 0f, "metal", new DamageMultiplier(), new List<string>(buffs), new ItemActionAttack.AttackHitInfo());
	}

	[Fact]
	public void HitPatch_DamagesTheEntityOrBlockHit()
	{
		GameManager.Instance = new GameManager();
		World world = GameManager.Instance.World;
		var player = world.Spawn<EntityPlayerLocal>(7);
		var body = new GameObject("zombie");
		var zombie = body.AddComponent<EntityZombieSDX>();
		zombie.entityId = 20;
		world.SpawnEntityInWorld(zombie);
		var head = new GameObject("head").transform;
		// The hit lands on a child transform, so Hit must reach the zombie through the parent
		// object.
		head.parent = body.transform;

		Hit(new WorldRayHitInfo { transform = head }, player.entityId, 0f, 30f, "buffBleeding", "buffStunned");
		Assert.Equal(70, zombie.Health);
		Assert.Equal(player.entityId, zombie.Buffs.GetBuff("buffBleeding").InstigatorId);
		Assert.True(zombie.Buffs.HasBuff("buffStunned"));

		// A dead entity takes no more hits or buffs.
		zombie.Health = 0;
		Hit(new WorldRayHitInfo { transform = head }, player.entityId, 0f, 30f, "buffBurning");
		Assert.False(zombie.Buffs.HasBuff("buffBurning"));

		Block wood = Block.Register("hitTestWoodFrame", new Block { MaxDamage = 15 });
		var pos = new Vector3i(1, 2, 3);
		world.SetBlockRPC(pos, new BlockValue(wood.blockID));
		var blockHit = new WorldRayHitInfo { hit = new HitInfoDetails { blockPos = pos } };
		// MaxDamage is 15. The first 10 is recorded as damage, and the second brings the total to
		// 20, past 15, so the block becomes air.
		Hit(blockHit, player.entityId, 10f, 30f);
		Assert.Equal(10, world.GetBlock(pos).damage);
		Hit(blockHit, player.entityId, 10f, 30f);
		Assert.True(world.GetBlock(pos).isair);
	}
}
