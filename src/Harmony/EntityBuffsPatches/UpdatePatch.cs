/*
 * Replaces EntityBuffs.Update with a single pass over ActiveBuffs. The pass drops invalid buffs,
 * fires finish and remove events and removes flagged buffs, and starts and ticks the rest while
 * the owner is alive and the buff is unpaused. Each buff is put into the owner's MinEventContext
 * before its events fire. Returning false means the game's Update never runs.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Harmony.EntityBuffsPatches
{
    [HarmonyPatch(typeof(EntityBuffs))]
    [HarmonyPatch("Update")]
    public class UpdatePatch
    {
        public static bool Prefix(EntityBuffs __instance, float _deltaTime)
        {
            // i holds the count and drops together with j after each removal, so the element that
            // shifts into slot j is still visited. For example, with 3 buffs, a removal at j=1
            // sets j=0 and i=2; j++ then reads the former third buff at index 1.
            for (int i = __instance.ActiveBuffs.Count, j = 0; j < i; j++)
            {
                BuffValue buffValue = new BuffValue();
                try
                {
                    buffValue = __instance.ActiveBuffs[j];
                }
                catch
                {
                    // If the index read throws, the pass ends here, and the remaining buffs wait
                    // for the next Update.
                    return false;
                }
                if (buffValue.Invalid)
                {
                    __instance.ActiveBuffs.RemoveAt(j);
                    j--;
                    i--;
                }
                else
                {

                    __instance.parent.MinEventContext.Buff = buffValue;
                    // Other is filled with the attack target only when it is empty, so a value set
                    // earlier, such as the killer from OnDeath, is kept.
                    if (__instance.parent.MinEventContext.Other == null)
                    {
                        __instance.parent.MinEventContext.Other = __instance.parent.GetAttackTarget();
                    }
                    if (buffValue.Finished)
                    {
                        __instance.FireEvent(MinEventTypes.onSelfBuffFinish, buffValue.BuffClass, __instance.parent.MinEventContext);
                        // A finished buff is flagged so that the same pass fires its remove event
                        // and takes it out.
                        buffValue.Remove = true;
                    }
                    if (buffValue.Remove)
                    {
                        if (buffValue.BuffClass != null)
                        {
                            __instance.FireEvent(MinEventTypes.onSelfBuffRemove, buffValue.BuffClass, __instance.parent.MinEventContext);
                            if (!buffValue.BuffClass.Hidden)
                            {
                                __instance.parent.Stats.EntityBuffRemoved(buffValue);
                            }
                        }
                        try
                        {
                            __instance.ActiveBuffs.RemoveAt(j);
                        }
                        catch
                        {
                            
                        }
                        j--;
                        i--;
                    }
                    else if (!buffValue.Paused && !__instance.parent.bDead)
                    {
                        

                            // Start runs once per buff: the start event, Started set, stats for a
                            // visible buff, then the owner's BuffAdded.
                            if (!buffValue.Started)
                            {

                            __instance.FireEvent(MinEventTypes.onSelfBuffStart, buffValue.BuffClass, __instance.parent.MinEventContext);
                                buffValue.Started = true;
                                
                                if (!buffValue.BuffClass.Hidden)
                                {
                                __instance.parent.Stats.EntityBuffAdded(buffValue);
                                }
                                __instance.parent.BuffAdded(buffValue);
                            }

                            BuffManager.UpdateBuffTimers(buffValue, _deltaTime);
                            if (buffValue.Update)
                            {
                                try
                                {
                                    __instance.FireEvent(MinEventTypes.onSelfBuffUpdate, buffValue.BuffClass, __instance.parent.MinEventContext);
                                    // The flag is cleared only after onSelfBuffUpdate returns. If
                                    // the event throws, the flag stays set and the event fires
                                    // again on a later pass.
                                    buffValue.Update = false;
                                }
                                catch
                                {

                            }
                            }
                        }

                }
            }

            return false;


        }
    }
}
