using System.Collections.Generic;

/// <summary>
/// The mod's own attack hit. Harmony/EntityPlayerPatches/ItemActionAttackPatches.cs routes every
/// ItemActionAttack.Hit here with the same arguments.
/// </summary>
public class ItemActionAttackRebirth
{
    /// <summary>
    /// A hit on a living entity deals the entity damage, from the attacker, and gives the target
    /// the attack's buffs, instigated by the attacker; a dead one is left alone. A hit on a block
    /// adds the block damage to it, and the block breaks to air at its MaxDamage.
    /// </summary>
    public static void Hit(WorldRayHitInfo hitInfo, int _attackerEntityId, EnumDamageTypes _damageType, float _blockDamage, float _entityDamage, float _staminaDamageMultiplier, float _weaponCondition,
        float _criticalHitChanceOLD, float _dismemberChance, string _attackingDeviceMadeOf, DamageMultiplier _damageMultiplier, List<string> _buffActions, ItemActionAttack.AttackHitInfo _attackDetails,
        int _flags = 1, int _actionExp = 0, float _actionExpBonus = 0f, ItemActionAttack rangeCheckedAction = null, Dictionary<string, ItemActionAttack.Bonuses> _toolBonuses = null, ItemActionAttack.EnumAttackMode _attackMode = ItemActionAttack.EnumAttackMode.RealAndHarvesting,
        Dictionary<string, string> _hitSoundOverrides = null, int ownedEntityId = -1, ItemValue damagingItemValue = null)
    {
        if (hitInfo == null)
        {
            return;
        }
        World world = GameManager.Instance.World;
        Entity hitEntity = ItemActionAttack.FindHitEntity(hitInfo);
        if (hitEntity != null)
        {
            EntityAlive target = hitEntity as EntityAlive;
            if (target == null || target.IsDead())
            {
                return;
            }
            target.DamageEntity(new DamageSourceEntity(EnumDamageSource.External, _damageType, _attackerEntityId), (int)_entityDamage, false, 1f);
            if (_buffActions != null)
            {
                foreach (string buffName in _buffActions)
                {
                    target.Buffs.AddBuff(buffName, _attackerEntityId);
                }
            }
            return;
        }
        BlockValue blockValue = ItemActionAttack.GetBlockHit(world, hitInfo);
        if (blockValue.isair)
        {
            return;
        }
        blockValue.damage += (int)_blockDamage;
        world.SetBlockRPC(hitInfo.hit.blockPos, blockValue.damage >= blockValue.Block.MaxDamage ? BlockValue.Air : blockValue);
    }
}
