/*
 * When a BlockSiblingRemove block is removed, releases the chunk observer held in
 * RebirthVariables.chunkObserver, if one is set.
 */
using HarmonyLib;

namespace Harmony.BlockSiblingRemovePatches
{
    [HarmonyPatch(typeof(BlockSiblingRemove))]
    [HarmonyPatch("OnBlockRemoved")]
    public class OnBlockRemovedPatch
    {
        public static void Postfix(BlockSiblingRemove __instance, WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
        {
            if (RebirthVariables.chunkObserver != null)
            {
                GameManager.Instance.RemoveChunkObserver(RebirthVariables.chunkObserver);
            }
        }
    }
}
