/*
 * Prefix that replaces the inventory drop. The stack is spawned at the player's drop position
 * through ItemDropServer, a drop sound is broadcast, and the stack is removed from the
 * collected-items list; returning false skips the original.
 */
using HarmonyLib;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
namespace Harmony.XUiM_PlayerInventoryPatches
{
    [HarmonyPatch(typeof(XUiM_PlayerInventory))]
    [HarmonyPatch("DropItem")]
    public class DropItemPatch
    {
        public static bool Prefix(XUiM_PlayerInventory __instance, ItemStack stack)
        {
            GameManager gameManager = GameManager.Instance;
            if (gameManager)
            {
                int dropOwnerEntityId = __instance.localPlayer.entityId;
                // Arrow and crossbow bolt stacks, matched by substring in the lowercased class
                // name, are dropped with owner id -1 instead of the player's id.
                bool dropAsUnownedAmmo = stack.itemValue.ItemClass.Name.ToLower().Contains("ammoarrow") || stack.itemValue.ItemClass.Name.ToLower().Contains("ammocrossbowbolt");
                if (dropAsUnownedAmmo)
                {
                    dropOwnerEntityId = -1;
                }
                gameManager.ItemDropServer(stack, __instance.localPlayer.GetDropPosition(), Vector3.zero, dropOwnerEntityId, 60f, false);
                Audio.Manager.BroadcastPlay("itemdropped");
            }
            // The null-conditional skips the removal when there is no collected-items list,
            // including when no GameManager exists.
            __instance.xui.CollectedItemList?.RemoveItemStack(stack);
            return false;
        }
    }

}
