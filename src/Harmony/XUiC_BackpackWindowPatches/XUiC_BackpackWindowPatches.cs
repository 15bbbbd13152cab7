/*
 * Replaces two methods of the backpack window. The GetBindingValue prefix handles the window's
 * bindings itself and skips the original, which decides which transfer buttons and labels the
 * backpack shows. The TryGetMoveDestinationInventory prefix decides which inventory receives items
 * moved out of the backpack. Both classify the open container the same way: vehicle storage, a
 * loot container whose EntityId is -1, a drone's container, or an EntityNPCRebirth's container.
 * The moveVehicle and moveFollower bindings also scan the world around the primary player for
 * owned vehicles, NPCs and drones, gated by the customQualityOfLife setting and the perkPackMule
 * level.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;
using RebirthUtils.Classes;
using Platform;

namespace Harmony.XUiC_BackpackWindowPatches
{
    internal class XUiC_BackpackWindowPatches
    {
        [HarmonyPatch(typeof(XUiC_BackpackWindow))]
        [HarmonyPatch("GetBindingValue")]
        public class GetBindingValuePatch
        {
            /// <summary>
            /// Every path returns false, so the original GetBindingValue never runs; __result
            /// reports whether the binding name was recognised and value carries the text.
            /// ___currencyFormatter is the window's own formatter field, injected by Harmony.
            /// </summary>
            public static bool Prefix(ref XUiC_BackpackWindow __instance, ref bool __result, ref string value, string bindingName, CachedStringFormatter<int> ___currencyFormatter)
            {
                // A null binding name falls straight through to the unrecognised result at the
                // end.
                if (bindingName != null)
                {
                    if (bindingName == "numRows")
                    {
                        // Rows start at 10 and grow by the whole part of the player's
                        // $BackpackCapacityIncrease cvar. Example: a cvar of 3.7 truncates to 3,
                        // giving 13 rows; zero or a negative value leaves 10.
                        int num = 10;

                        // Before the game has started no player is read, so menus get the base row
                        // count.
                        if (GameManager.Instance.gameStateManager.IsGameStarted())
                        {
                            EntityPlayerLocal primaryPlayer = GameManager.Instance.World.GetPrimaryPlayer();
                            if (primaryPlayer != null)
                            {
                                float currentExtraSlots = primaryPlayer.Buffs.GetCustomVar("$BackpackCapacityIncrease");

                                if (currentExtraSlots > 0)
                                {
                                    num += (int)currentExtraSlots;
                                }
                            }
                        }

                        value = num.ToString();
                        __result = true;
                        return false;
                    }
                    else if (bindingName == "currencyamount")
                    {
                        value = "0";
                        // Stays "0" unless the game is running and the window has an xui with a
                        // player inventory.
                        if (XUi.IsGameRunning() && __instance.xui != null && __instance.xui.PlayerInventory != null)
                        {
                            value = ___currencyFormatter.Format(__instance.xui.PlayerInventory.CurrencyAmount);
                        }
                        __result = true;
                        return false;
                    }
                    else if (bindingName == "currencyicon")
                    {
                        value = TraderInfo.CurrencyItem;
                        __result = true;
                        return false;
                    }
                    else if (bindingName == "lootingorvehiclestorage")
                    {
                        // A window counts as transfer-capable if any of the four checks holds.
                        // Both entity checks resolve the same EntityId, and the vehicle check also
                        // requires the vehicle to have storage.
                        bool vehicleStorage = __instance.xui.vehicle != null && __instance.xui.vehicle.GetVehicle().HasStorage();
                        bool gatherLoot = __instance.xui.lootContainer != null && __instance.xui.lootContainer.EntityId == -1;
                        bool allyFollowerLoot = __instance.xui.lootContainer != null && GameManager.Instance.World.GetEntity(__instance.xui.lootContainer.EntityId) is EntityDrone;
                        bool npcFollowerLoot = __instance.xui.lootContainer != null && GameManager.Instance.World.GetEntity(__instance.xui.lootContainer.EntityId) is EntityNPCRebirth;
                        value = (vehicleStorage || gatherLoot || allyFollowerLoot || npcFollowerLoot).ToString();

                        if (__instance.xui.lootContainer != null)
                        {
                            // This loot list name forces false even when one of the checks above
                            // held.
                            if (__instance.xui.lootContainer.lootListName == "ZalroDexLootGatherer")
                            {
                                value = "false";
                            }
                        }

                        __result = true;
                        return false;
                    }
                    else if (bindingName == "quickstack")
                    {
                        // Quick stack appears only when the creative window is closed and neither
                        // a loot container nor a vehicle is open; a customQualityOfLife of "none"
                        // hides it regardless.
                        value = (!__instance.xui.playerUI.windowManager.IsWindowOpen("creative") && __instance.xui.lootContainer == null && __instance.xui.vehicle == null).ToString();
                        string qol = RebirthVariables.customQualityOfLife;
                        if (qol == "none")
                        {
                            value = "false";
                        }

                        __result = true;
                        return false;
                    }
                    else if (bindingName == "moveVehicle")
                    {
                        // Defaults to false. It turns true only when the game has started,
                        // customQualityOfLife is neither "none" nor "quickstackonly", no creative,
                        // loot or vehicle window is open, perkPackMule is at level 5 or above, and
                        // an owned EntityVehicleRebirth is in range.
                        value = "false";
                        if (GameManager.Instance.gameStateManager.IsGameStarted())
                        {
                            string qol = RebirthVariables.customQualityOfLife;
                            if (qol == "none" || qol == "quickstackonly")
                            {
                                value = "false";
                            }
                            else
                            {
                                EntityPlayerLocal player = GameManager.Instance.World.GetPrimaryPlayer();
                                if (player != null)
                                {
                                    ProgressionValue progMule = player.Progression.GetProgressionValue("perkPackMule");

                                    if (!__instance.xui.playerUI.windowManager.IsWindowOpen("creative") && __instance.xui.lootContainer == null && __instance.xui.vehicle == null && progMule.calculatedLevel >= 5f)
                                    {
                                        // The search box reaches 50 units either way on x and z,
                                        // 50 below the player and 30 above; for example, a player
                                        // at y 100 searches y 50 to 130.
                                        int num4 = 50;

                                        List<Entity> vehicles = player.world.GetEntitiesInBounds(typeof(EntityVehicleRebirth), BoundsUtils.BoundsForMinMax(player.position.x - num4, player.position.y - 50f, player.position.z - num4, player.position.x + num4, player.position.y + 30f, player.position.z + num4), new List<Entity>());
                                        if (vehicles.Count > 0)
                                        {
                                            for (int i = 0; i < vehicles.Count; i++)
                                            {
                                                EntityVehicleRebirth vehicle = (EntityVehicleRebirth)vehicles[i];
                                                if (vehicle != null)
                                                {
                                                    // Ownership is matched by looking up the persistent
                                                    // player data for the vehicle's owner and comparing
                                                    // its EntityId with the local player's; the first
                                                    // match ends the loop.
                                                    PersistentPlayerData playerData = player.world.GetGameManager().GetPersistentPlayerList().GetPlayerData(vehicle.GetOwner());
                                                    if (playerData != null && playerData.EntityId == player.entityId)
                                                    {
                                                        value = "true";
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        __result = true;
                        return false;
                    }
                    else if (bindingName == "moveFollower")
                    {
                        // Same gating as moveVehicle, but at perkPackMule level 3 and with a box
                        // of 30 in every direction. It is satisfied by an owned NPC in range or by
                        // any owned drone.
                        value = "false";
                        if (GameManager.Instance.gameStateManager.IsGameStarted())
                        {
                            string qol = RebirthVariables.customQualityOfLife;
                            if (qol == "none" || qol == "quickstackonly")
                            {
                                value = "false";
                            }
                            else
                            {
                                EntityPlayerLocal player = GameManager.Instance.World.GetPrimaryPlayer();
                                if (player != null)
                                {
                                    ProgressionValue progMule = player.Progression.GetProgressionValue("perkPackMule");
                                    
                                    if (!__instance.xui.playerUI.windowManager.IsWindowOpen("creative") && __instance.xui.lootContainer == null && __instance.xui.vehicle == null && progMule.calculatedLevel >= 3f)
                                    {
                                        int num4 = 30;
                                        
                                        List<Entity> allies = player.world.GetEntitiesInBounds(typeof(EntityNPCRebirth), BoundsUtils.BoundsForMinMax(player.position.x - num4, player.position.y - 30f, player.position.z - num4, player.position.x + num4, player.position.y + 30f, player.position.z + num4), new List<Entity>());
                                        if (allies.Count > 0)
                                        {
                                            for (int i = 0; i < allies.Count; i++)
                                            {
                                                EntityNPCRebirth ally = (EntityNPCRebirth)allies[i];
                                                if (ally != null)
                                                {
                                                    // An NPC qualifies only when $FR_NPC_Hidden and
                                                    // $FR_NPC_Respawn are both exactly 0, it lacks the
                                                    // noinventory tag, and its leader owner is this
                                                    // player; the first such NPC returns true at once.
                                                    float visible = ally.Buffs.GetCustomVar("$FR_NPC_Hidden");
                                                    float respawn = ally.Buffs.GetCustomVar("$FR_NPC_Respawn");
                                                    if (visible == 0 && respawn == 0 && ally.HasAnyTags(FastTags<TagGroup.Global>.Parse("noinventory")) == false && ally.LeaderUtils.Owner != null && ally.LeaderUtils.Owner.entityId == player.entityId)
                                                    {
                                                        value = "true";
                                                        __result = true;
                                                        return false;
                                                    }
                                                }
                                            }
                                        }

                                        // Drones come from the player's owned-entity list, so they
                                        // need no ownership or distance check; any id that
                                        // resolves to an EntityDrone is enough.
                                        OwnedEntityData[] ownedEntities = player.GetOwnedEntities();
                                        for (int i = 0; i < ownedEntities.Length; i++)
                                        {
                                            EntityDrone drone = GameManager.Instance.World.GetEntity(ownedEntities[i].entityId) as EntityDrone;
                                            if (drone != null)
                                            {
                                                value = "true";
                                                __result = true;
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // No match still counts as a recognised binding, so value "false" is
                        // returned with __result true.
                        __result = true;
                        return false;
                    }
                    else if (bindingName == "creativewindowopen")
                    {
                        // Bool ToString yields "True" or "False", capitalised, unlike the
                        // lowercase literals used elsewhere here.
                        value = __instance.xui.playerUI.windowManager.IsWindowOpen("creative").ToString();
                        __result = true;
                        return false;
                    }
                    else if (bindingName == "userlockmode")
                    {
                        value = __instance.UserLockMode.ToString();
                        __result = true;
                        return false;
                    }
                }
                // Names not handled above, including any that the original method knew, report as
                // unrecognised because the original is skipped.
                __result = false;
                return false;
            }
        }

        [HarmonyPatch(typeof(XUiC_BackpackWindow))]
        [HarmonyPatch("TryGetMoveDestinationInventory")]
        public class TryGetMoveDestinationInventoryPatch
        {
            /// <summary>
            /// Always returns false to skip the original; __result is true only when a destination
            /// was chosen. _dstInventory is set to null first because an out parameter must be
            /// assigned on every path.
            /// </summary>
            public static bool Prefix(ref XUiC_BackpackWindow __instance, ref bool __result, out IInventory _dstInventory)
            {
                _dstInventory = null;

                XUiM_AssembleItem assembleItem = __instance.xui.AssembleItem;
                // An item open in the assemble view blocks every move.
                if ((assembleItem != null ? assembleItem.CurrentItem : null) != null)
                {
                    __result = false;
                    return false;
                }

                bool vehicleStorage = __instance.xui.vehicle != null && __instance.xui.vehicle.GetVehicle().HasStorage();
                bool gatherLoot = __instance.xui.lootContainer != null && __instance.xui.lootContainer.EntityId == -1;
                bool allyFollowerLoot = __instance.xui.lootContainer != null && GameManager.Instance.World.GetEntity(__instance.xui.lootContainer.EntityId) is EntityDrone;
                bool npcFollowerLoot = __instance.xui.lootContainer != null && GameManager.Instance.World.GetEntity(__instance.xui.lootContainer.EntityId) is EntityNPCRebirth;

                if (!vehicleStorage && !gatherLoot && !allyFollowerLoot && !npcFollowerLoot)
                {
                    __result = false;
                    return false;
                }

                // Vehicle storage also needs the vehicle storage window group to contain a
                // XUiC_VehicleContainer child; otherwise there is no destination.
                if (vehicleStorage && __instance.xui.FindWindowGroupByName(XUiC_VehicleStorageWindowGroup.ID).GetChildByType<XUiC_VehicleContainer>() == null)
                {
                    __result = false;
                    return false;
                }

                // Destinations are tried in this order: a drone's loot container, then the vehicle
                // bag, then the NPC's own lootContainer, and last the open loot container for the
                // EntityId -1 case. Example: with a vehicle and a -1 loot container both open,
                // gatherLoot is true, so the vehicle bag is skipped.
                if (allyFollowerLoot)
                {
                    _dstInventory = __instance.xui.lootContainer;
                }
                else
                {
                    // This is reached only when the container is not a drone's and both gatherLoot
                    // and npcFollowerLoot are false, so vehicleStorage must be the flag that held.
                    if (!gatherLoot && !npcFollowerLoot)
                    {
                        IInventory bag = __instance.xui.vehicle.bag;
                        _dstInventory = bag;
                    }
                    else if (npcFollowerLoot)
                    {
                        // Starts as null and takes the NPC entity's own lootContainer, rather than
                        // the UI's, when the entity still resolves.
                        IInventory inventory = null;
                        _dstInventory = inventory;

                        EntityNPCRebirth npcEntity = GameManager.Instance.World.GetEntity(__instance.xui.lootContainer.EntityId) as EntityNPCRebirth;
                        if (npcEntity != null)
                        {
                            _dstInventory = npcEntity.lootContainer;
                        }
                    }
                    else
                    {
                        IInventory lootContainer = __instance.xui.lootContainer;
                        _dstInventory = lootContainer;
                    }
                }

                __result = true;
                return false;
            }
        }
    }
}
