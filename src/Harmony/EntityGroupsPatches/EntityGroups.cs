/*
 * Two Harmony prefixes take over EntityGroups lookups, and each returns false so the game's own
 * method never runs. One decides whether a named group counts as an enemy group from its first
 * entry alone. The other picks an entity class from a weighted group list and skips demolition,
 * kamikaze and seeker classes according to RebirthVariables settings and whether it is horde
 * night.
 */
using System.Collections.Generic;
using HarmonyLib;

namespace Harmony.EntityGroupsPatches
{
    [
        HarmonyPatch( typeof( EntityGroups ) ),
        HarmonyPatch( "IsEnemyGroup" )
    ]
    public class IsEnemyGroupPatch
    {
        public static bool Prefix(EntityGroups __instance, ref bool __result, string _sEntityGroupName)
        {
            List<SEntityClassAndProb> list = EntityGroups.list[_sEntityGroupName];
            try
            {                
                // True only when the group has at least one entry and the class of its first entry
                // is flagged as an enemy; later entries are never looked at.
                __result = list != null && list.Count >= 1 && EntityClass.list[list[0].entityClassId].bIsEnemyEntity;
            }
            catch (System.Exception)
            {
                // An exception in the check, such as an entityClassId with no EntityClass entry,
                // is logged with the group name, and the group is then treated as not an enemy
                // group.
                Log.Out("=====================================================================================");
                Log.Out("EntityGroupsPatches-IsEnemyGroup _sEntityGroupName: " + _sEntityGroupName);
                Log.Out("=====================================================================================");
                __result = false;
                return false;
            }

            return false;
        }
    }
    
    [
        HarmonyPatch( typeof( EntityGroups ) ),
        HarmonyPatch( "GetRandomFromGroupList" )
    ]
    public class GetRandomFromGroupListPatch
    {
        public static bool Prefix(EntityGroups __instance, ref int __result, List<SEntityClassAndProb> grpList, GameRandom random)
        {
            // Cumulative-weight selection compares one roll with the running sum of prob. With
            // probs 0.2, 0.5, 0.3 and a roll of 0.6, the sum after entry 0 is 0.2, which is too
            // small; after entry 1 it is 0.7, so entry 1 is picked.
            float randomFloat = random.RandomFloat;
            float num = 0f;

            for (int i = 0; i < grpList.Count; i++)
            {
                SEntityClassAndProb sEntityClassAndProb = grpList[i];
                num += sEntityClassAndProb.prob;
                // An entry with a prob of zero or less is never picked, even when the running sum
                // has reached the roll.
                if (randomFloat > num || !(sEntityClassAndProb.prob > 0f))
                {
                    continue;
                }

                if (sEntityClassAndProb.entityClassId == 0)
                {
                    __result = sEntityClassAndProb.entityClassId;
                    return false;
                }

                string demolitionConfigSetting = RebirthVariables.customDemos;
                string kamikazeConfigSetting = RebirthVariables.customKamikaze;
                string seekerConfigSetting = RebirthVariables.customSeekers;
                bool isHordeNight = RebirthUtilities.IsHordeNight();

                if (EntityClass.list[sEntityClassAndProb.entityClassId].entityClassName.ToLower() ==
                    "zombiedemolition")
                {
                    // This reads as (horde night and nothordenight) or never. A skipped entry
                    // falls through to the next positive entry, whose sum already exceeds the
                    // roll, so that entry takes the skipped weight.
                    if (isHordeNight && demolitionConfigSetting == "nothordenight" || demolitionConfigSetting == "never")
                    {
                        continue;
                    }

                    __result = sEntityClassAndProb.entityClassId;
                    return false;
                }

                if (EntityClass.list[sEntityClassAndProb.entityClassId].entityClassName.ToLower()
                    .Contains("zalrodexkamikaze"))
                {
                    // For kamikaze classes, nothordenightpoi skips them on every night, not only
                    // on horde night.
                    if (isHordeNight && kamikazeConfigSetting == "nothordenight" ||
                        kamikazeConfigSetting == "nothordenightpoi" || kamikazeConfigSetting == "never")
                    {
                        continue;
                    }

                    __result = sEntityClassAndProb.entityClassId;
                    return false;
                }
                else if (EntityClass.list[sEntityClassAndProb.entityClassId].entityClassName.ToLower()
                    .Contains("zalrodexseeker"))
                {
                    if (isHordeNight && seekerConfigSetting == "nothordenight" || seekerConfigSetting == "never")
                    {
                        continue;
                    }

                    __result = sEntityClassAndProb.entityClassId;
                    return false;
                }
                else
                {
                    __result = sEntityClassAndProb.entityClassId;
                    return false;
                }
            }

            // -1 is returned when nothing was picked: an empty list, weights that sum below the
            // roll, or every remaining entry skipped.
            __result = -1;

            return false;
        }
    }
}
