/*
 * Postfix on the trader item entry's GetBindingValue that, while RebirthUtilities.ScenarioSkip()
 * is true, marks items carrying bonus, level, type and active metadata. "itemtypeicon" gets the
 * string stored under bonus, and "hasitemtypeicon" becomes "true". Empty entries and items missing
 * any of the four keys keep the game's own value.
 */
using HarmonyLib;
using UnityEngine;
namespace Harmony.XUiC_TraderItemEntryPatches
{

    [HarmonyPatch(typeof(XUiC_TraderItemEntry))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_TraderItemEntry __instance, bool __result, ref string value, string bindingName)
        {
            if (bindingName == "itemtypeicon")
            {
                if (RebirthUtilities.ScenarioSkip())
                {
                    if (__instance.item != null && !__instance.item.IsEmpty())
                    {
                        ItemValue itemValue = __instance.item.itemValue;
                        if (itemValue != null)
                        {
                            // All four metadata keys must be present. The bonus value is cast to
                            // string, so it has to be stored as one.
                            if (itemValue.HasMetadata("bonus") && itemValue.HasMetadata("level") && itemValue.HasMetadata("type") && itemValue.HasMetadata("active"))
                            {
                                value = (string)(itemValue.GetMetadata("bonus"));
                            }
                        }
                    }
                }
            }
            else if (bindingName == "hasitemtypeicon")
            {
                if (RebirthUtilities.ScenarioSkip())
                {
                    if (__instance.item != null && !__instance.item.IsEmpty())
                    {
                        ItemValue itemValue = __instance.item.itemValue;
                        if (itemValue != null)
                        {
                            if (itemValue.HasMetadata("bonus") && itemValue.HasMetadata("level") && itemValue.HasMetadata("type") && itemValue.HasMetadata("active"))
                            {
                                // Only ever switches the flag on; it never forces "false".
                                value = "true";
                            }
                        }
                    }
                }
            }
        }
    }

}
