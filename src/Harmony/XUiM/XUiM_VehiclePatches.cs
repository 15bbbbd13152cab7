/*
 * Replaces vehicle repair from the vehicle UI: the prefix returns false so the game's
 * RepairVehicle is skipped, and the postfix performs a one-kit repair. It takes the vehicle from
 * the UI when none is passed and picks the kit item. It then either applies one kit's repair
 * amount and consumes the kit, or warns that materials are missing.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.XUiM
{

    class XUiM_VehiclePatches
    {
        [HarmonyPatch(typeof(XUiM_Vehicle))]
        [HarmonyPatch("RepairVehicle")]
        public class RebirthUtilsXUiMFeatures
        {
            /// <summary>
            /// Returning false always skips the original repair.
            /// </summary>
            public static bool Prefix(XUi _xui, Vehicle vehicle = null)
            {
                return false;
            }

            /// <summary>
            /// Harmony still runs this Postfix after the Prefix has skipped the original. A repair
            /// uses one kit at a time: bicycles take "ZalroDexBikeRepairKit" and every other vehicle
            /// takes "resourceRepairKit".
            /// </summary>
            public static void Postfix(XUi _xui, Vehicle vehicle = null)
            {
                // With no vehicle argument, the vehicle currently held by the UI is used.
                if (vehicle == null)
                {
                    vehicle = _xui.vehicle.GetVehicle();
                }
                ItemValue component;
                string vehicleName = vehicle.GetName();
                if (vehicleName == "vehiclebicycle")
                {
                    component = ItemClass.GetItem("ZalroDexBikeRepairKit");
                }
                else
                {
                    component = ItemClass.GetItem("resourceRepairKit");
                }
                ItemClass itemClass = component.ItemClass;
                if (itemClass != null)
                {
                    EntityPlayerLocal entityPlayer = _xui.playerUI.entityPlayer;
                    LocalPlayerUI playerUI = _xui.playerUI;
                    // Kits are counted in both the backpack and the toolbelt inventory.
                    int itemCountA = entityPlayer.bag.GetItemCount(component, -1, -1, false);
                    int itemCountB = entityPlayer.inventory.GetItemCount(component, false, -1, -1, true);
                    int repairAmountNeeded = vehicle.GetRepairAmountNeeded();
                    if (itemCountA + itemCountB > 0 && repairAmountNeeded > 0)
                    {
                        // One kit's RepairAmount is applied per call, whatever the damage.
                        vehicle.RepairParts(itemClass.RepairAmount.Value, 100f);
                        // A kit is taken from the toolbelt when it holds any; otherwise it comes
                        // from the backpack.
                        if (itemCountB > 0)
                        {
                            entityPlayer.inventory.DecItem(component, 1, false, null);
                        }
                        else
                        {
                            entityPlayer.bag.DecItem(component, 1, false, null);
                        }
                        // The consumed kit is also removed from the collected-items list shown on
                        // screen.
                        playerUI.xui.CollectedItemList.RemoveItemStack(new ItemStack(component, 1));
                        Audio.Manager.PlayInsidePlayerHead("craft_complete_item");
                    }
                    else if (repairAmountNeeded > itemCountA + itemCountB)
                    {
                        // Reached when the needed repair exceeds the kit count, such as with no
                        // kits and 30 damage; with no kits and no damage, nothing happens.
                        Audio.Manager.PlayInsidePlayerHead("misc/missingitemtorepair", -1, 0f, false, false);
                        GameManager.ShowTooltip(_xui.playerUI.entityPlayer, Localization.Get("xuiRepairMissingMats"));
                        ItemValue presenceValue = new ItemValue(itemClass.Id, false);
                        ItemStack presenceStack = new ItemStack(presenceValue, 0);
                        // A zero-count stack of the kit is pushed to the harvesting display to
                        // show which item is missing.
                        _xui.playerUI.entityPlayer.AddUIHarvestingItem(presenceStack, true);
                    }
                }
            }
        }
    }
}
