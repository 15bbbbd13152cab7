/*
 * Returning false skips the original PlayClose, so trader speaker blocks stay silent.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockSpeakerTraderPatches
{
    [HarmonyPatch(typeof(BlockSpeakerTrader))]
    [HarmonyPatch("PlayClose")]
    public class PlayClosePatch
    {
        private static bool Prefix(Vector3i _blockPos)
        {
            return false;
        }
    }
}
