/*
 * Gives BlockSecureLoot a fixed set of seven activation commands and offers them only on blocks
 * that RebirthUtilities.CanBeLooted accepts.
 */
using HarmonyLib;
using System;

namespace Harmony.BlockSecureLootPatches
{
    [HarmonyPatch(typeof(BlockSecureLoot))]
    [HarmonyPatch("Init")]
    public class InitPatch
    {
        //adding lock functionality
        public static void Postfix(BlockSecureLoot __instance, ref BlockActivationCommand[] ___cmds)
        {
            // Every slot is filled after the resize, so this order fixes each command's index;
            // trigger alone is built with the extra true argument ahead of false.
            Array.Resize(ref ___cmds, 7);
            ___cmds[0] = new BlockActivationCommand("Search", "search", false);
            ___cmds[1] = new BlockActivationCommand("lock", "lock", false);
            ___cmds[2] = new BlockActivationCommand("unlock", "unlock", false);
            ___cmds[3] = new BlockActivationCommand("keypad", "keypad", false);
            ___cmds[4] = new BlockActivationCommand("pick", "unlock", false);
            ___cmds[5] = new BlockActivationCommand("trigger", "wrench", true, false);
            ___cmds[6] = new BlockActivationCommand("take", "hand", false);
        }
    }

    [HarmonyPatch(typeof(BlockSecureLoot))]
    [HarmonyPatch("HasBlockActivationCommands")]
    public class HasBlockActivationCommandsPatch
    {
        public static void Postfix(BlockSecureLoot __instance, ref bool __result, WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
        {
            __result = RebirthUtilities.CanBeLooted(_blockPos, _blockValue, _clrIdx);
        }
    }
}
