/*
 * Harmony patches on World for trader area rules, world unload cleanup, and tile entity lookup for
 * Rebirth chickens. Each trader rule forces a result only in its special case, using
 * RebirthVariables.customProtectTraderArea and RebirthUtilities.IsBlockTraderAllowed. In every
 * other case the original method runs.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace Harmony.WorldRebirth
{
    public class WorldPatches
    {
        [HarmonyPatch(typeof(World))]
        [HarmonyPatch("CanPlaceBlockAt")]
        public class CanPlaceBlockAtPatch
        {
            /// <summary>
            /// Forces placement to be allowed when trader protection is on, the position lies in a
            /// trader area, and the held item's name passes IsBlockTraderAllowed. Otherwise the
            /// original check decides.
            /// </summary>
            public static bool Prefix(World __instance, ref bool __result, Vector3i blockPos,
                PersistentPlayerData lpRelative, bool traderAllowed = false)
            {
                // With no world or player data, the original method runs unchanged.
                if (__instance == null || lpRelative == null)
                {
                    return true;
                }

                EntityPlayer entPlayer = (EntityPlayer)__instance.GetEntity(lpRelative.EntityId);
                // If the entity is not found, the original method decides.
                if (entPlayer != (UnityEngine.Object)null)
                {
                    //return false / true by default
                    bool isProtectTraderArea = RebirthVariables.customProtectTraderArea;
                    bool isPositionInTradeArea = __instance.GetTraderAreaAt(blockPos) != null;
                    string heldItemName = entPlayer.inventory.holdingItem.GetItemName();
                    bool allowedToPlace = false;

                    
                    if (isPositionInTradeArea && isProtectTraderArea)
                    {
                        if (RebirthUtilities.IsBlockTraderAllowed(heldItemName))
                        {
                            allowedToPlace = true;
                        }
                    }

                    if (allowedToPlace)
                    {
                        __result = true;
                        return false;
                    }
                    
                }
                return true;
            }
        }



        [HarmonyPatch(typeof(World))]
        [HarmonyPatch("CanPickupBlockAt")]
        public class CanPickupBlockAtPatch
        {
            /// <summary>
            /// Forces pickup to be allowed for any block whose name passes IsBlockTraderAllowed,
            /// whatever the trader area or protection setting. Other blocks go to the original
            /// check.
            /// </summary>
            public static bool Prefix(World __instance, ref bool __result, Vector3i blockPos,
                PersistentPlayerData lpRelative)
            {
                if (__instance == null || lpRelative == null)
                {
                    return true;
                }

                EntityPlayer entPlayer = (EntityPlayer)__instance.GetEntity(lpRelative.EntityId);
                if (entPlayer != (UnityEngine.Object)null)
                {
                    //return false / true by default
                    bool isProtectTraderArea = RebirthVariables.customProtectTraderArea;
                    bool isPositionInTradeArea = __instance.GetTraderAreaAt(blockPos) != null;
                    BlockValue blockValue = __instance.GetBlock(blockPos);
                    string blockName = blockValue.Block.GetBlockName();
                    bool blockNameHasBlocks = RebirthUtilities.IsBlockTraderAllowed(blockName);
                    bool shouldReturnFalse = isPositionInTradeArea && isProtectTraderArea;

                    if (blockNameHasBlocks)
                    {
                        __result = true;
                        return false;
                    }
                }
                    return true;
            }
        }



        [HarmonyPatch(typeof(World))]
        [HarmonyPatch("UnloadWorld")]
        public class WorldUnloadWorld
        {
            static void Postfix()
            {
                // The next game asks the server for its purge map icons again.
                RebirthVariables.purgePrefabsLoaded = false;
                // The manager is cleaned up only when an instance exists.
                if (RebirthManager.HasInstance)
                {
                    RebirthManager.Cleanup();
                }
            }
        }


        //Custom trader block logic
        //if protect trader area is true , and it's a block that's allowed to be placed , than return false so we can place it .

        //fix trader claims
        [HarmonyPatch(typeof(World))]
        [HarmonyPatch("IsWithinTraderArea")]
        [HarmonyPatch(new[] { typeof(Vector3i) })]
        public class IsWithinTraderAreaPatch
        {
            // With trader protection off, no position is ever within a trader area. With it on, a
            // position holding an allowed block also reports false. Everything else goes to the
            // original.
            static bool Prefix(World __instance, ref bool __result, Vector3i _worldBlockPos)
            {
                
                bool isProtectTraderArea = RebirthVariables.customProtectTraderArea;
                if (!isProtectTraderArea)
                {
                    __result = false;
                    return false;
                }

                bool isPositionInTradeArea = __instance.GetTraderAreaAt(_worldBlockPos) != null;
                BlockValue blockValue = __instance.GetBlock(_worldBlockPos);
                string blockName = blockValue.Block.GetBlockName();
                bool blockNameHasBlocks = RebirthUtilities.IsBlockTraderAllowed(blockName);


                if (blockNameHasBlocks)
                {
                    __result = false;
                    return false;
                }
               
                 return true;
            }
        }




        //FIXING NULL BLOCK CHICKEN COOP
        [HarmonyPatch(typeof(World))]
        [HarmonyPatch("GetTileEntity")]
        [HarmonyPatch(new[] { typeof(int) })]
        public class GetTileEntityPatch
        {
            // Looks up the tile entity by entity ID. An unknown ID gives null, and a living
            // Rebirth chicken returns its own tile entity field. Any other entity falls through to
            // the original lookup.
            static bool Prefix(World __instance, ref TileEntity __result, int _entityId)
            {
                Entity entity = __instance.GetEntity(_entityId);

                if (entity == null)
                {
                    __result = null;
                    return false;
                }

                if (entity is EntityAnimalChickenRebirth && entity.IsAlive())
                {
                    __result = ((EntityAnimalChickenRebirth)entity).tileEntityAnimalChickenRebirth;
                    return false;
                }

                return true;
            }
        }


     
    }
}
