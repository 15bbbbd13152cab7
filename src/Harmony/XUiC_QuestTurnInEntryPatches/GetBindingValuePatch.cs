/*
 * A Harmony postfix changes three bindings of a quest turn-in entry, and only while ScenarioSkip
 * is true. The durability value is blanked. The item type icon is taken from the item's "bonus"
 * metadata, and its presence flag is set to "true", but only for items that carry all four of the
 * bonus, level, type and active metadata keys. All other bindings, and items without those keys,
 * keep the original result.
 */
using HarmonyLib;

namespace Harmony.XUiC_QuestTurnInEntryPatches
{
    [HarmonyPatch(typeof(XUiC_QuestTurnInEntry))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_QuestTurnInEntry __instance, ref bool __result, ref string value, string bindingName)
        {
            if (RebirthUtilities.ScenarioSkip())
            {
                // Remove durability bar for skip rewards
                if (bindingName == "durabilityvalue")
                {
                    // An empty value with __result true reports the binding as handled with
                    // nothing to show.
                    value = "";
                    __result = true;
                    return;
                }
                // Add icon for skip rewards
                else if (bindingName == "itemtypeicon")
                {
                    ItemValue itemValue = __instance.Item.itemValue;
                    // All four metadata keys are required. The cast assumes "bonus" holds a
                    // string.
                    if (itemValue != null && itemValue.HasMetadata("bonus") && itemValue.HasMetadata("level") && itemValue.HasMetadata("type") && itemValue.HasMetadata("active"))
                    {
                        value = (string)itemValue.GetMetadata("bonus");
                        __result = true;
                    }
                }
                else if (bindingName == "hasitemtypeicon")
                {
                    // This repeats the same four-key test, so "hasitemtypeicon" is "true" exactly
                    // when "itemtypeicon" returns the bonus value.
                    ItemValue itemValue = __instance.Item.itemValue;
                    if (itemValue != null && itemValue.HasMetadata("bonus") && itemValue.HasMetadata("level") && itemValue.HasMetadata("type") && itemValue.HasMetadata("active"))
                    {
                        value = "true";
                        __result = true;
                    }
                }
            }
        }
    }
}
