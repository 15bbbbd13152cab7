/*
 * Returning false skips the original PlayOpen, so trader speaker blocks stay silent.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockSpeakerTraderPatches
{
    [HarmonyPatch(typeof(BlockSpeakerTrader))]
    [HarmonyPatch("PlayOpen")]
    public class PlayOpenPatch
    {
        private static bool Prefix(Vector3i _blockPos)
        {
            return false;
        }
    }
}
