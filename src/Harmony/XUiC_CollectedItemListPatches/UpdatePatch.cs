/*
 * Before every update of the collected-item list, moves its view to x -90, with y 270 when the
 * minimap setting is enabled and y 32 otherwise; the original Update still runs.
 */
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;
using RebirthUtils.Classes;

namespace Harmony.XUiC_CollectedItemListPatches
{
    [HarmonyPatch(typeof(XUiC_CollectedItemList))]
    [HarmonyPatch("Update")]
    public class UpdatePatch
    {
        public static bool Prefix(XUiC_CollectedItemList __instance, float _dt, ref XUiView ___viewComponent)
        {
            if(Settings.MinimapSettings.Enabled)
            {
                ___viewComponent.Position = new Vector2i(-90, 270);
            }
            else
            {
                ___viewComponent.Position = new Vector2i(-90, 32);
            }

            return true;
        }
    }
}
