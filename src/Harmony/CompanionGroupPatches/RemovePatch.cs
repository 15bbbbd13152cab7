/*
 * Replaces CompanionGroup.Remove. It removes the first member with the entity's id, then calls
 * OnGroupChanged when a handler is set, even if no member matched. The original never runs.
 */
using HarmonyLib;

namespace Harmony.CompanionGroupPatches
{
    [HarmonyPatch(typeof(CompanionGroup))]
    [HarmonyPatch("Remove")]
    public class RemovePatch
    {
        public static bool Prefix(CompanionGroup __instance, EntityAlive entity)
        {
            for (int i = 0; i < __instance.MemberList.Count; i++)
            {
                if (__instance.MemberList[i].entityId == entity.entityId)
                {
                    __instance.MemberList.RemoveAt(i);
                    break;
                }
            }
            OnCompanionGroupChanged onGroupChanged = __instance.OnGroupChanged;
            if (onGroupChanged == null)
            {
                return false;
            }
            onGroupChanged();
            return false;
        }
    }
}
