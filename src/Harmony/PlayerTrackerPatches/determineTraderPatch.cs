/*
 * Harmony prefix on PlayerTracker.determineTrader that lets the original method run only while
 * RebirthVariables.customTraders is set.
 */
using DynamicMusic;
using HarmonyLib;

namespace Harmony.PlayerTrackerPatches
{
    [HarmonyPatch(typeof(PlayerTracker))]
    [HarmonyPatch("determineTrader")]
    public class determineTraderPatch
    {
        public static bool Prefix(PlayerTracker __instance, ref bool __result)
        {
            if (RebirthVariables.customTraders)
            {
                return true;
            }
            else
            {
                // Skipping the original leaves __result unassigned, so callers receive false.
                return false;
            }
        }  
    }
}
