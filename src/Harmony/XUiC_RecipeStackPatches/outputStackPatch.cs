/*
 * A Harmony prefix hands the recipe stack's outputStack step to RebirthUtilities.outputStack. It
 * passes the instance's private fields through Harmony's triple-underscore injection, and fields
 * taken by ref can be written back by the helper. The helper's return value becomes the method's
 * result, and the original never runs.
 */
using HarmonyLib;

namespace Harmony.XUiC_RecipeStackPatches
{
    [HarmonyPatch(typeof(XUiC_RecipeStack))]
    [HarmonyPatch("outputStack")]
    public class outputStackPatch
    {
        public static bool Prefix(XUiC_RecipeStack __instance, ref bool __result, Recipe ___recipe, ref ItemValue ___originalItem, ref ItemValue ___outputItemValue, int ___outputQuality, int ___startingEntityId,
            ref int ___amountToRepair, bool ___playSound, XUiWindowGroup ___windowGroup, int ___recipeCount, ref bool ___isCrafting, ref float ___craftingTimeLeft, float ___oneItemCraftTime, ref bool ___isInventoryFull,
            ref XUiController ___lockIcon, ref XUiController ___overlay, ref XUiController ___itemIcon, ref XUiController ___timer, ref XUiController ___count, ref XUiController ___cancel, bool ___isOver,
            XUiController ___background, float ___totalCraftTimeLeft)
        {
            // The ref fields let the helper update crafting state, repair amount, item values and
            // UI controllers directly on the instance. The by-value ones are read-only inputs.
            __result = RebirthUtilities.outputStack(__instance, ___recipe, ref ___originalItem, ref ___outputItemValue, ___outputQuality, ___startingEntityId, ref ___amountToRepair, ___playSound, ___windowGroup, ___recipeCount,
                ref ___isCrafting, ref ___craftingTimeLeft, ___oneItemCraftTime, ref ___isInventoryFull, ref ___lockIcon, ref ___overlay, ref ___itemIcon, ref ___timer, ref ___count, ref ___cancel, ___isOver, ___background,
                ___totalCraftTimeLeft);
            // Returning false skips the original outputStack, so __result is what callers receive.
            return false;
        }
    }
}
