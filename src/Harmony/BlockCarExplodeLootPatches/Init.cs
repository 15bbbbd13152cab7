/*
 * Replaces the car loot block's activation commands with two entries, Search and take, and runs
 * both through the mod's looting rules. Init builds the command array, the two command queries
 * choose what shows, and OnBlockActivated stops Search on blocks that may not be looted, then
 * performs take as a timed pickup. The enabled flags assume slot 0 is Search and slot 1 is take.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockCarExplodeLootPatches
{
    [HarmonyPatch(typeof(BlockCarExplodeLoot))]
    [HarmonyPatch("Init")]
    public class InitPatch
    {
        public static void Postfix(BlockCarExplodeLoot __instance, ref BlockActivationCommand[] ___cmds)
        {
            // Resize stores a new two-slot array in the block's cmds field through the ref
            // parameter, and both slots are then overwritten.
            Array.Resize(ref ___cmds, 2);

            //Search with diff name
            ___cmds[0] = new BlockActivationCommand("Search", "search", false);
            ___cmds[1] = new BlockActivationCommand("take", "hand", false);
        }
    }

    [HarmonyPatch(typeof(BlockCarExplodeLoot))]
    [HarmonyPatch("HasBlockActivationCommands")]
    public class HasBlockActivationCommandsPatch
    {
        public static void Postfix(BlockCarExplodeLoot __instance, ref bool __result, WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
        {
            __result = RebirthUtilities.CanBeLooted(_blockPos, _blockValue, _clrIdx);
        }
    }

    [HarmonyPatch(typeof(BlockCarExplodeLoot))]
    [HarmonyPatch("GetBlockActivationCommands")]
    public class GetBlockActivationCommandsPatch
    {
        public static void Postfix(BlockCarExplodeLoot __instance, ref BlockActivationCommand[] __result, WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing, BlockActivationCommand[] ___cmds)
        {
            // The flags are written into the single shared cmds array, so every query returns the
            // same object. If no loot container tile entity is found, the flags keep whatever the
            // previous call set.
            TileEntityLootContainer tileEntityLootContainer = _world.GetTileEntity(_clrIdx, _blockPos) as TileEntityLootContainer;
            bool flag = tileEntityLootContainer == null;
            if (!flag)
            {
                bool flag2 = tileEntityLootContainer.IsEmpty();
                bool flag3 = tileEntityLootContainer.bTouched;
                ___cmds[0].enabled = true;
                ___cmds[1].enabled = false; //Take All

                // take stays off unless a FilterTags property without SC_automotive exists. In
                // that case it turns on only when the container is both empty and touched, so an
                // untouched empty container shows only Search.
                if (__instance.Properties.Contains("FilterTags"))
                {
                    string filter = "";
                    __instance.Properties.ParseString("FilterTags", ref filter);
                    if (!filter.Contains("SC_automotive"))
                    {
                        ___cmds[1].enabled = (flag2 && flag3);
                    }
                }
            }
            __result = ___cmds;
        }
    }

    [HarmonyPatch(typeof(BlockCarExplodeLoot))]
    [HarmonyPatch("OnBlockActivated")]
    [HarmonyPatch(new Type[]
    {
            typeof(string),
            typeof(WorldBase),
            typeof(int),
            typeof(Vector3i),
            typeof(BlockValue),
            typeof(EntityPlayerLocal)
    })]
    public class OnBlockActivatedPatch
    {
        // Only Search on a block that CanBeLooted rejects is stopped: the player gets the
        // ui_denied sound and the ttBelongsToTrader tooltip, and returning false skips the
        // original. Every other command reaches the original.
        public static bool Prefix(BlockLoot __instance, ref bool __result, string _commandName, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player)
        {
            bool allow = RebirthUtilities.CanBeLooted(_blockPos, _blockValue, _cIdx);
            if (_commandName == "Search" && !RebirthUtilities.CanBeLooted(_blockPos, _blockValue, _cIdx))
            {
                Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0f, false, false);
                GameManager.ShowTooltip(_player, Localization.Get("ttBelongsToTrader", false), string.Empty, "ui_denied", null, false);
                return false;
            }

            return true;
        }

        // Runs even when the prefix skipped the original, but acts only on take. Each property
        // that is present overrides its default.
        public static void Postfix(BlockCarExplodeLoot __instance, ref bool __result, string _commandName, WorldBase _world, int _cIdx, Vector3i _blockPos, BlockValue _blockValue, EntityPlayerLocal _player)
        {
            float takeDelay = RebirthVariables.takeDelay;
            string replacementBlockName = "";
            int numBlocks = 1;
            bool isReplacementItem = false;

            //get property adjustments for take delay, replace block if locked, and quantity spawned
            if (__instance.Properties.Contains("TakeDelay"))
            {
                __instance.Properties.ParseFloat("TakeDelay", ref takeDelay);
            }

            if (__instance.Properties.Contains("ReplacementBlockName"))
            {
                __instance.Properties.ParseString("ReplacementBlockName", ref replacementBlockName);
            }

            if (__instance.Properties.Contains("numBlocks"))
            {
                __instance.Properties.ParseInt("numBlocks", ref numBlocks);
            }

            if (__instance.Properties.Contains("isReplacementItem"))
            {
                __instance.Properties.ParseBool("isReplacementItem", ref isReplacementItem);
            }

            if (_commandName == "take")
            {
                // Inside a trader area with customProtectTraderArea on, take is refused with the
                // same denial as Search.
                if(((World)_world).IsWithinTraderArea(_blockPos)){
                    bool curProtect = RebirthVariables.customProtectTraderArea;
                    if(curProtect){
                        Audio.Manager.PlayInsidePlayerHead("ui_denied", -1, 0f, false, false);
                        GameManager.ShowTooltip(_player, Localization.Get("ttBelongsToTrader", false), string.Empty, "ui_denied", null, false);
                        return;
                    }
                }
                RebirthUtilities.TakeItemWithTimer(_world, _cIdx, _blockPos, _blockValue, _player, takeDelay, null, replacementBlockName, numBlocks, isReplacementItem);
                __result = true;
            }
        }
    }
}
