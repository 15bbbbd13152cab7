/*
 * Replaces EntityBuffs.OnDeath. It fires the kill-source events on the dying entity, adds an
 * onSelfDied event, then walks the active buffs once. Each buff is flagged for removal when its
 * class asks for that on death. A damage-over-time buff whose instigator is not the killer is used
 * to credit that instigator: a Twitch killer check for some damage types when a player dies, and
 * kill XP, horde-night counts and achievements when the instigator is a spawned local player. A
 * final Update pass then removes the flagged buffs.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Harmony.EntityBuffsPatches
{
    /// <summary>
    /// Harmony runs Prefix before EntityBuffs.OnDeath. Because Prefix returns false, the game's own
    /// OnDeath body never runs, so this method is the entire buff-side death handling.
    /// </summary>
    [HarmonyPatch(typeof(EntityBuffs))]
    [HarmonyPatch("OnDeath")]
	public class OnDeathPatch
	{
        /// <summary>
        /// ___physicalDamageTypes is Harmony's injection of the instance's private field of that
        /// name. It is tested against _damageTypeTags below to tell physical deaths from other
        /// deaths.
        /// </summary>
        public static bool Prefix(EntityBuffs __instance, EntityAlive _entityThatKilledMe,
            bool _blockKilledMe, FastTags<TagGroup.Global> _damageTypeTags, FastTags<TagGroup.Global> ___physicalDamageTypes)
        {
            // At most one kill-source event fires. onSelfKilled fires when the killer id equals
            // the parent's id, onOtherKilled for any other killer, and onBlockKilled for a block
            // death. None fires when there is neither a killer nor a block.
            if (_entityThatKilledMe != null)
            {
                if (_entityThatKilledMe.entityId == __instance.parent.entityId)
                {
                    __instance.parent.FireEvent(MinEventTypes.onSelfKilled);
                }
                else
                {
                    // Other is set before firing, so onOtherKilled handlers find the killer in the
                    // shared event context. The UpdatePatch prefix keeps a non-null Other rather
                    // than overwriting it.
                    __instance.parent.MinEventContext.Other = _entityThatKilledMe;
                    __instance.parent.FireEvent(MinEventTypes.onOtherKilled);
                }
            }
            else if (_blockKilledMe)
            {
                __instance.parent.FireEvent(MinEventTypes.onBlockKilled);
            }
            
            // Runs on every call, after whichever kill-source event fired above.
            __instance.parent.FireEvent(MinEventTypes.onSelfDied);    //new! important for custom enemy behaviors


            // Holds the ids of spawned local instigator players already seen. The condition below
            // skips later buffs from the same id, so two bleed buffs from one player lead to one
            // credit.
            List<int> list = new List<int>();
            for (int i = 0; i < __instance.ActiveBuffs.Count; i++)
            {
                BuffValue buffValue = __instance.ActiveBuffs[i];
                if (buffValue != null && buffValue.BuffClass != null)
                {
                    // A paused buff survives death even when RemoveOnDeath is set. The flag only
                    // marks the buff; the Update pass at the end takes it out of the list.
                    if (buffValue.BuffClass.RemoveOnDeath && !buffValue.Paused)
                    {
                        buffValue.Remove = true;
                    }

                    // A buff counts toward credit only if it is started, valid, has a damage type,
                    // has an instigator id other than -1, was placed by someone other than the
                    // victim and the killer, and that instigator is not already in list. For
                    // example, a player whose bleed buff is on a zombie that another player shoots
                    // dead still gets credit through the bleed buff.
                    if (buffValue.BuffClass.DamageType != EnumDamageTypes.None && !buffValue.Invalid && buffValue.Started &&
                        buffValue.InstigatorId != -1 && buffValue.InstigatorId != __instance.parent.entityId && (!(_entityThatKilledMe != null) ||
                        buffValue.InstigatorId != _entityThatKilledMe.entityId) && !list.Contains(buffValue.InstigatorId))
                    {
                        // The Twitch check applies only to dying players. The killer passed on is
                        // the real killer when there is one; otherwise it is the buff's instigator
                        // looked up by id, which is null when no EntityAlive has that id.
                        if (__instance.parent is EntityPlayer)
                        {
                            EntityAlive killer;
                            if (_entityThatKilledMe != null)
                            {
                                killer = _entityThatKilledMe;
                            }
                            else
                            {
                                killer = GameManager.Instance.World.GetEntity(buffValue.InstigatorId) as EntityAlive;
                            }
                            // This condition reduces to: the damage type is Radiation, Heat,
                            // Impale, Fire or Electrical. Other damage types skip CheckKiller.
                            if (!(buffValue.BuffClass.DamageType != EnumDamageTypes.Radiation && 
                                buffValue.BuffClass.DamageType != EnumDamageTypes.Heat && buffValue.BuffClass.DamageType != EnumDamageTypes.Impale && buffValue.BuffClass.DamageType != EnumDamageTypes.Fire)
                                || buffValue.BuffClass.DamageType == EnumDamageTypes.Electrical)
                            {
                                Twitch.TwitchManager.Current.CheckKiller(__instance.parent as EntityPlayer, killer, __instance.parent.GetBlockPosition());
                            }
                        }
                        // Credit below is given only when the instigator id belongs to a spawned
                        // EntityPlayerLocal. Other instigators never reach list, so they can be
                        // checked again for later buffs.
                        EntityPlayerLocal entityPlayer = GameManager.Instance.World.GetEntity(buffValue.InstigatorId) as EntityPlayerLocal;
                        if (!(entityPlayer == null) && entityPlayer.Spawned)
                        {
                            // XP and achievement credit runs only for deaths whose damage tags
                            // include no physical damage type.
                            if (!_damageTypeTags.Test_AnySet(___physicalDamageTypes))
                            {
                                // With ETrapHit equal to 1, the kill goes through AwardKill only
                                // when the item the player holds has a positive
                                // EquipmentHoldingKillXP value. With 0 or less, nothing is
                                // awarded.
                                if (__instance.parent.Buffs.GetCustomVar("ETrapHit") == 1f)
                                {
                                    float value = EffectManager.GetValue(PassiveEffects.EquipmentHoldingKillXP, entityPlayer.inventory.holdingItemItemValue, 0f, entityPlayer);
                                    if (value > 0f)
                                    {
                                        // On horde night each credited kill raises this counter by
                                        // one; both credit branches do this.
                                        if (RebirthUtilities.IsHordeNight())
                                        {
                                            RebirthVariables.localConstants["$varZalroDexHNKills_Cst"]++;
                                        }
                                        __instance.parent.AwardKill(entityPlayer);
                                    }
                                }
                                else
                                {
                                    // WE ONLY NEED TO RUN VARIOUS THINGS TO GET ACHIEVEMENTS
                                    // MOST IMPORTANTLY CASINO/ARCADE
                                    EntityAlive entityAlive = GameManager.Instance.World.GetEntity(buffValue.InstigatorId) as EntityAlive;
                                    // The instigator is fetched again as EntityAlive, and only
                                    // players continue. XP and achievements are then chosen by the
                                    // buff name, compared in lower case.
                                    if (entityAlive is EntityPlayer)
                                    {
                                        if (RebirthUtilities.IsHordeNight())
                                        {
                                            RebirthVariables.localConstants["$varZalroDexHNKills_Cst"]++;
                                        }
                                        string poiResetStatus = "";
                                        try
                                        {
                                            // Bleed-level buffs match by substring and pass a
                                            // machete weapon name. Bleeding and flaming-arrow
                                            // buffs must match exactly and pass an empty weapon
                                            // name.
                                            if (buffValue.BuffName.ToLower().Contains("zalrodexbleeddamagelevel"))
                                            {
                                                RebirthUtilities.ProcessDamageXP(poiResetStatus, __instance.parent.MinEventContext.Biome.m_Id, __instance.parent.MinEventContext.DamageResponse.HitBodyPart == EnumBodyPartHit.Head,
                                                    entityAlive.entityId, __instance.parent.entityId, 1, true, "meleeWpnBladeT3Machete");
                                                // Achievement checks are skipped on horde night in
                                                // every name branch, but damage XP is still
                                                // processed.
                                                if (!RebirthUtilities.IsHordeNight())
                                                {
                                                    RebirthUtilities.ProcessCheckAchievements(__instance.parent.MinEventContext.Biome.m_Id, entityAlive, __instance.parent);
                                                }
                                                
                                            }
                                            else if (buffValue.BuffName.ToLower() == "buffinjurybleeding")
                                            {
                                                RebirthUtilities.ProcessDamageXP(poiResetStatus, __instance.parent.MinEventContext.Biome.m_Id, __instance.parent.MinEventContext.DamageResponse.HitBodyPart == EnumBodyPartHit.Head,
                                                    entityAlive.entityId, __instance.parent.entityId, 1, true, "");
                                                if (!RebirthUtilities.IsHordeNight())
                                                {
                                                    RebirthUtilities.ProcessCheckAchievements(__instance.parent.MinEventContext.Biome.m_Id, entityAlive, __instance.parent);
                                                }
                                                
                                            }
                                            else if (buffValue.BuffName.ToLower() == "buffburningflamingarrow")
                                            {
                                                RebirthUtilities.ProcessDamageXP(poiResetStatus, __instance.parent.MinEventContext.Biome.m_Id, __instance.parent.MinEventContext.DamageResponse.HitBodyPart == EnumBodyPartHit.Head,
                                                    entityAlive.entityId, __instance.parent.entityId, 1, true, "");
                                                if (!RebirthUtilities.IsHordeNight())
                                                {
                                                    RebirthUtilities.ProcessCheckAchievements(__instance.parent.MinEventContext.Biome.m_Id, entityAlive, __instance.parent);
                                                }
                                                
                                            }
                                            else if (buffValue.BuffName.ToLower().Contains("zalrodexarrowrainparticle") || buffValue.BuffName.ToLower().Contains("zalrodexknifeslashesparticle") || buffValue.BuffName.ToLower().Contains("zalrodexaddshockauradamage") || buffValue.BuffName.ToLower().Contains("zalrodexrangedbleeddamage"))
                                            {
                                                // These four buff name families only check
                                                // achievements and get no damage XP.
                                                if (!RebirthUtilities.IsHordeNight())
                                                {
                                                    RebirthUtilities.ProcessCheckAchievements(__instance.parent.MinEventContext.Biome.m_Id, entityAlive, __instance.parent);
                                                }
                                                
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // An exception from the XP or achievement calls is
                                            // logged together with the buff owner and the killer.
                                            // The EntityZombieSDX step below still runs.
                                            Log.Out("Caught exception: " + e.Message);
                                            Log.Out(string.Format("__instance: {0}, killer: {1}", __instance, entityAlive));
                                        }
                                        // For an EntityZombieSDX victim, the killer id is stored
                                        // and one kill of XP is added. break then ends the whole
                                        // buff loop, so later buffs are neither flagged for
                                        // removal nor credited.
                                        if (__instance.parent is EntityZombieSDX entityZombieSDX)
                                        {
                                            entityZombieSDX.entityThatKilledMeID = entityAlive.entityId;
                                            entityPlayer.AddKillXP(__instance.parent, 1f);
                                            break;
                                        }
                                    }
                                }
                            }
                            // The id is recorded whenever the local player is spawned, even if no
                            // credit was given, so that player's other buffs are skipped.
                            list.Add(entityPlayer.entityId);
                        }
                    }
                }
            }
            // One Update pass with the frame's delta. Through the UpdatePatch prefix it fires
            // remove events for the buffs flagged above and removes them.
            __instance.Update(Time.deltaTime);
            return false;

        }
    }
}
