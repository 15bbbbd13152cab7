/*
 * Routes each ItemActionAttack.Hit call to ItemActionAttackRebirth.Hit with the same arguments in
 * the same order. The prefix returns false, so the stock Hit body never runs.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace Harmony.EntityPlayerPatches
{
    /// <summary>
    /// The nested HitPatchEx carries the HarmonyPatch attributes, so this outer class only groups
    /// it.
    /// </summary>
    class ItemActionAttackPatches
    {
        #region ItemActionAttackPatches
        [HarmonyPatch(typeof(ItemActionAttack))]
        [HarmonyPatch("Hit")]
        public class HitPatchEx
        {
            /// <summary>
            /// Harmony binds prefix arguments by name, so these parameter names must match the
            /// original Hit signature. Every value, defaults included, is passed on unchanged.
            /// </summary>
            public static bool Prefix(
            WorldRayHitInfo hitInfo, int _attackerEntityId, EnumDamageTypes _damageType, float _blockDamage, float _entityDamage, float _staminaDamageMultiplier, float _weaponCondition,
            float _criticalHitChanceOLD, float _dismemberChance, string _attackingDeviceMadeOf, DamageMultiplier _damageMultiplier, List<string> _buffActions, ItemActionAttack.AttackHitInfo _attackDetails,
            int _flags = 1, int _actionExp = 0, float _actionExpBonus = 0f, ItemActionAttack rangeCheckedAction = null, Dictionary<string, ItemActionAttack.Bonuses> _toolBonuses = null, ItemActionAttack.EnumAttackMode _attackMode = ItemActionAttack.EnumAttackMode.RealAndHarvesting,
            Dictionary<string, string> _hitSoundOverrides = null, int ownedEntityId = -1, ItemValue damagingItemValue = null)
            {
                ItemActionAttackRebirth.Hit(hitInfo, _attackerEntityId, _damageType, _blockDamage, _entityDamage, _staminaDamageMultiplier, _weaponCondition, _criticalHitChanceOLD, 
                    _dismemberChance, _attackingDeviceMadeOf, _damageMultiplier, _buffActions, _attackDetails, _flags, _actionExp, _actionExpBonus, rangeCheckedAction, _toolBonuses, _attackMode,
                    _hitSoundOverrides, ownedEntityId, damagingItemValue);

                return false;
            }
        }
        #endregion ItemActionAttackPatches
    }
}
