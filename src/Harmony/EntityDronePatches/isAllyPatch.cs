/*
 * Makes EntityDrone.isAlly return true for a null target without running the game's method; any
 * other target goes to the original check.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.EntityDronePatches
{
    
    [HarmonyPatch(typeof(EntityDrone))]
    [HarmonyPatch("isAlly")]

    // fixed drone spawns after consoles killed
    public class isAllyPatch
    {
        public static bool Prefix(EntityDrone __instance, ref bool __result, EntityAlive _target)
        {
            if(_target == null)
            {
                __result = true;
                return false;
            } else
            {
                return true;
            }
            
        }
    }
}
