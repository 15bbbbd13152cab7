/*
 * Takes over the workstation's recipe-queue tick: the prefix returns false on every path, so the
 * game's own HandleRecipeQueue never runs. It counts down the timer of the last queue entry and
 * turns each finished unit into output stacks. When an entry's multiplier reaches zero, it calls
 * the private cycleRecipeQueue through reflection to bring the next entry to the end, and carries
 * any time overshoot into that entry.
 */
using HarmonyLib;
using System.Reflection;

namespace Harmony.XUiC_RecipeStackPatches
{
    [HarmonyPatch(typeof(TileEntityWorkstation))]
    [HarmonyPatch("HandleRecipeQueue")]
    public class UpdatePatch
    {
        /// <summary>
        /// Private workstation methods resolved once by reflection; both are invoked with an empty
        /// argument array.
        /// </summary>
        public static MethodInfo cycleRecipeQueue = AccessTools.Method(typeof(TileEntityWorkstation), "cycleRecipeQueue");
        public static MethodInfo hasRecipeInQueue = AccessTools.Method(typeof(TileEntityWorkstation), "hasRecipeInQueue");
        /// <summary>
        /// Harmony fills the triple-underscore parameters from the workstation's private fields of
        /// the same names.
        /// </summary>
        public static bool Prefix(TileEntityWorkstation __instance, float _timePassed, bool ___bUserAccessing, ref RecipeQueueItem[] ___queue, bool[] ___isModuleUsed, bool ___isBurning, ItemStack[] ___output)
        {
            if (___bUserAccessing)
            {
                return false;
            }
            if (___queue.Length == 0)
            {
                return false;
            }
            // When module slot 3 is in use, crafting only advances while the station is burning.
            if (___isModuleUsed[3] && !___isBurning)
            {
                return false;
            }
            // The active entry is the last element of the queue array.
            RecipeQueueItem currentQueue = ___queue[___queue.Length - 1];
            if (currentQueue == null)
            {
                return false;
            }
            if (currentQueue.CraftingTimeLeft >= 0f)
            {
                currentQueue.CraftingTimeLeft -= _timePassed;
            }
            while (currentQueue.CraftingTimeLeft < 0f && ((bool)hasRecipeInQueue.Invoke(__instance, new object[] { })))
            {
                if (currentQueue.Multiplier > 0)
                {
                    ItemValue itemValue = new ItemValue(currentQueue.Recipe.itemValueType, false);
                    if (ItemClass.list[currentQueue.Recipe.itemValueType] != null && ItemClass.list[currentQueue.Recipe.itemValueType].HasQuality)
                    {
                        itemValue = new ItemValue(currentQueue.Recipe.itemValueType, (int)currentQueue.Quality, (int)currentQueue.Quality, false, null, 1f);
                    }
                    // If the output grid has no room, the method leaves before Multiplier is
                    // decremented, so the unit is retried on a later tick with the timer still
                    // negative.
                    if (ItemStack.AddToItemStackArray(___output, new ItemStack(itemValue, currentQueue.Recipe.count), -1) == -1)
                    {
                        return false;
                    }
                    GameSparksCollector.IncrementCounter(GameSparksCollector.GSDataKey.ItemsCrafted, itemValue.ItemClass.Name, 1, true, GameSparksCollector.GSDataCollection.SessionUpdates);
                    RecipeQueueItem recipeQueueItem = currentQueue;
                    recipeQueueItem.Multiplier--;
                    // Example: a timer of -2.5 with OneItemCraftTime 1 yields three units (-1.5,
                    // -0.5, 0.5) before the loop stops.
                    currentQueue.CraftingTimeLeft += currentQueue.OneItemCraftTime;
                    RebirthUtilities.AddOutputItems(currentQueue.Recipe, ___output, false, null);
                }
                if (!(currentQueue.Multiplier > 0))
                {
                    // Leftover negative time is added to the next entry so overshoot is not lost;
                    // a positive leftover is dropped.
                    float orResult = currentQueue.CraftingTimeLeft;
                    cycleRecipeQueue.Invoke(__instance, new object[] { });
                    currentQueue = ___queue[___queue.Length - 1];
                    currentQueue.CraftingTimeLeft += orResult < 0f ? orResult : 0f;
                }
            }
            return false;
        }
    }
}
