// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ItemActionAttack : ItemAction
{
	public class AttackHitInfo
	{
		public FastTags<TagGroup.Global> WeaponTypeTag;
	}

	public static FastTags<TagGroup.Global> RangedTag = FastTags<TagGroup.Global>.Parse("ranged");

	/// <summary>The damage it deals to blocks and to entities, and the explosion it sets off (none: ParticleIndex 0).</summary>
	public float damageBlock;
	public float damageEntity;
	public ExplosionData Explosion = new ExplosionData(new DynamicProperties(), null);
	public DamageMultiplier damageMultiplier = new DamageMultiplier();

	public float GetDamageBlock(ItemValue _itemValue, BlockValue _blockValue, EntityAlive _holdingEntity = null, int actionIndex = 0) => damageBlock;

	public float GetDamageEntity(ItemValue _itemValue, EntityAlive _holdingEntity = null, int actionIndex = 0) => damageEntity;

	public DamageMultiplier GetDamageMultiplier() => damageMultiplier;

	public class Bonuses
	{
	}

	public enum EnumAttackMode
	{
		RealAndHarvesting
	}

	/// <summary>
	/// Deals a hit to what the ray hit. The mod replaces it whole (its prefix always skips the
	/// original), so the stand-in leaves the host's own hit out.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Hit(WorldRayHitInfo hitInfo, int _attackerEntityId, EnumDamageTypes _damageType, float _blockDamage, float _entityDamage, float _staminaDamageMultiplier, float _weaponCondition, float _criticalHitChanceOLD, float _dismemberChance, string _attackingDeviceMadeOf, DamageMultiplier _damageMultiplier, List<string> _buffActions, AttackHitInfo _attackDetails, int _flags = 1, int _actionExp = 0, float _actionExpBonus = 0f, ItemActionAttack rangeCheckedAction = null, Dictionary<string, Bonuses> _toolBonuses = null, EnumAttackMode _attackMode = EnumAttackMode.RealAndHarvesting, Dictionary<string, string> _hitSoundOverrides = null, int ownedEntityId = -1, ItemValue damagingItemValue = null)
	{
	}

	/// <summary>The entity whose model the ray hit: the first Entity on the hit transform or a parent of it.</summary>
	public static Entity FindHitEntity(WorldRayHitInfo hitInfo)
	{
		for (Transform transform = hitInfo.transform; transform != null; transform = transform.parent)
		{
			Entity entity = transform.GetComponent<Entity>();
			if (entity != null)
			{
				return entity;
			}
		}
		return null;
	}

	public static BlockValue GetBlockHit(World _world, WorldRayHitInfo hitInfo) => _world.GetBlock(hitInfo.hit.blockPos);
}
