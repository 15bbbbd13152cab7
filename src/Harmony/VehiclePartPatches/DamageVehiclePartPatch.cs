/*
 * Replaces the vehicle part broken check. A part counts as broken when the whole vehicle has no
 * health left. It also counts as broken while a Rebirth vehicle has a driver and any slot needed
 * to operate is empty or fully worn. The slots are found by the vehicle's "VehicleType" entity
 * property, through the RebirthVariables type and part tables.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace Harmony.VehiclePartPatches
{
    [HarmonyPatch(typeof(VehiclePart))]
    
    [HarmonyPatch("IsBroken")]
    public class DamageVehiclePartPatch
    {
        /// <summary>
        /// Result starts as false, and the method always returns false, so the original IsBroken
        /// never runs.
        /// </summary>
        public static bool Prefix(VehiclePart __instance, ref bool __result, Vehicle ___vehicle)
        {
            __result = false;
            
            // Zero or negative vehicle health makes every part broken, whoever is driving.
            if(___vehicle.GetHealth() <= 0)
            {
                __result = true;
                return false;
            }

            // Slot checks only happen while driven, so a parked vehicle with health left never
            // reports broken parts.
            if (___vehicle.entity.HasDriver && ___vehicle.entity is EntityVehicleRebirth)
            {
                EntityVehicleRebirth entityVehicleRebirth = (EntityVehicleRebirth)___vehicle.entity;

                if (___vehicle.entity.EntityClass.Properties.Values.ContainsKey("VehicleType"))
                {
                    string vhType = ___vehicle.entity.EntityClass.Properties.Values["VehicleType"];

                    int index = 0;

                    foreach (string vehicleType in RebirthVariables.localVehicleTypes.Keys)
                    {
                        if (vhType == vehicleType)
                        {
                            List<RepairableVehicleSlotsEnum> vehicleParts =
                                RebirthVariables.localVehicleTypes[vehicleType];

                            // j indexes both the type's slot list and the item slots, so the list
                            // order must match the order of itemValues.
                            for (int j = 0; j < vehicleParts.Count; j++)
                            {
                                RepairableVehicleSlotsEnum vehicleSlot = vehicleParts[j];

                                // Scans the part table for the entry matching this slot; only
                                // parts marked requiredToOperate are checked.
                                foreach (RepairableVehicleSlotsEnum repairableVehicleSlot in
                                         RebirthVariables.localVehicleParts.Keys)
                                {
                                    if (repairableVehicleSlot == vehicleSlot &&
                                        RebirthVariables.localVehicleParts[repairableVehicleSlot].requiredToOperate)
                                    {
                                        //an empty required slot counts as broken
                                        if (entityVehicleRebirth.itemValues[j].type == ItemValue.None.type)
                                        {
                                            __result = true;
                                            return false;
                                        }

                                        int jMax = entityVehicleRebirth.itemValues[j].MaxUseTimes;
                                        int j1 = (int)entityVehicleRebirth.itemValues[j].UseTimes;

                                        //if max durability matches used durability than equals true ( broken )
                                        bool matchMaxDurability = entityVehicleRebirth.itemValues[j].MaxUseTimes -
                                                                  entityVehicleRebirth.itemValues[j].UseTimes == 0;

                                        if (matchMaxDurability)
                                        {
                                            __result = true;
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
            // Reached when no required slot failed, or when there is no driver or no VehicleType,
            // so the result stays false.
            return false;
        }
    }
}
