/*
 * After a sleeping bag is placed, keeps the chunks around it loaded. The observer sits one step
 * from the bag in its rotation's direction. A client asks the server to add the observer.
 * Otherwise the observer is stored in RebirthVariables.chunkObserver, replacing any earlier one,
 * where the BlockSiblingRemove patch can release it.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockSleepingBagPatches
{
    [HarmonyPatch(typeof(BlockSleepingBag))]
    [HarmonyPatch("PlaceBlock")]
    public class PlaceBlockPatch
    {
        public static void Postfix(BlockSleepingBag __instance, WorldBase _world, BlockPlacement.Result _bpResult, EntityAlive _ea)
        {
            Vector3i vector3i3 = _bpResult.blockPos + __instance.rotationToAddVector((int)_bpResult.blockValue.rotation);
            //spawn observer
            if (ConnectionManager.Instance.IsClient)
            {
                ConnectionManager.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageAddChunkObserver>().Setup((Vector3)vector3i3), false);
                return;
            }
            RebirthVariables.chunkObserver = GameManager.Instance.AddChunkObserver((Vector3)vector3i3, false, 3, -1);
        }
    }
}
