/*
 * After each XUi Init, when customOverrideOpacity is set, stores 0.99 as the base opacity
 * preference and pushes the base and HUD opacity preferences onto every active XUi.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;

namespace Harmony.XUiPatches
{
    [HarmonyPatch(typeof(XUi))]
    [HarmonyPatch("Init")]
    public class InitPatch
    {
        public static void Postfix(XUi __instance)
        {
            bool overrideOpacity = RebirthVariables.customOverrideOpacity;
            if (overrideOpacity)
            {
                GamePrefs.Set(EnumGamePrefs.OptionsUiBaseOpacity, 0.99f);
                foreach (XUi xui in UnityEngine.Object.FindObjectsOfType<XUi>())
                {
                    xui.BackgroundGlobalOpacity = GamePrefs.GetFloat(EnumGamePrefs.OptionsUiBaseOpacity);
                    xui.ForegroundGlobalOpacity = GamePrefs.GetFloat(EnumGamePrefs.OptionsUiHudOpacity);
                }
                // Sets this instance's background directly too, since FindObjectsOfType returns
                // only active objects.
                __instance.BackgroundGlobalOpacity = GamePrefs.GetFloat(EnumGamePrefs.OptionsUiBaseOpacity);
            }
        }
    }
}
