/*
 * After the crafting info window resolves a binding, caps the displayed quality tier at 5 for the
 * two named axe recipes when their output shows a quality bar. The durability text and colour use
 * the capped tier, and the add-quality control is disabled once the tier is 5. Other recipes and
 * bindings keep the original value.
 */
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;

namespace Harmony.XUiC_CraftingInfoWindowPatches
{
    [HarmonyPatch(typeof(XUiC_CraftingInfoWindow))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_CraftingInfoWindow __instance, ref string value, string bindingName)
        {
            if (bindingName == "durabilitytext")
            {
                if (__instance.recipe != null && __instance.recipe.GetOutputItemClass().ShowQualityBar)
                {
                    if (__instance.recipe.GetName() == "meleeToolAxeT1IronFireaxe" || __instance.recipe.GetName() == "meleeToolAxeT2SteelAxe")
                    {
                        if (__instance.selectedCraftingTier > 5)
                        {
                            // Writes the cap back into the window's field, so later reads,
                            // including the enableaddquality check, see 5; a tier of 6 becomes 5
                            // here.
                            __instance.selectedCraftingTier = 5;
                        }
                        value = __instance.durabilitytextFormatter.Format(__instance.selectedCraftingTier);
                    }
                }
            }
            else if (bindingName == "durabilitycolor")
            {
                if (__instance.recipe != null && __instance.recipe.GetOutputItemClass().ShowQualityBar)
                {
                    if (__instance.recipe.GetName() == "meleeToolAxeT1IronFireaxe" || __instance.recipe.GetName() == "meleeToolAxeT2SteelAxe")
                    {
                        // Unlike the text branch, this clamps a local copy and leaves the field
                        // unchanged.
                        int num = __instance.selectedCraftingTier;
                        if (__instance.selectedCraftingTier > 5)
                        {
                            num = 5;
                        }
                        // The white default is always replaced by the tier colour on the next
                        // line.
                        Color32 color32 = Color.white;
                        color32 = QualityInfo.GetTierColor(num);
                        value = __instance.durabilitycolorFormatter.Format(color32);
                    }
                }
            }
            else if (bindingName == "enableaddquality")
            {
                if (__instance.recipe != null && __instance.recipe.GetOutputItemClass().ShowQualityBar)
                {
                    if (__instance.recipe.GetName() == "meleeToolAxeT1IronFireaxe" || __instance.recipe.GetName() == "meleeToolAxeT2SteelAxe")
                    {
                        // Below 5 the original value is left as computed.
                        if (__instance.selectedCraftingTier == 5)
                        {
                            value = "false";
                        }
                    }
                }
            }
        }
    }
}
