/*
 * Patches the new/continue game window so that deleting a save also removes its scenario folder,
 * and opening the window loads the custom game options. Both prefixes return true, so the original
 * methods still run afterwards.
 */
using System.IO;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;

namespace Harmony.XUiC
{
    public class XUiC_NewContinueGamePatches
    {
        [HarmonyPatch(typeof(XUiC_NewContinueGame))]
        [HarmonyPatch("BtnConfirmDelete_OnPressed")]
        public class BtnConfirmDelete_OnPressedPatch
        {
            public static bool Prefix(XUiC_NewContinueGame __instance, XUiController _sender, int _mouseButton)
            {
                XUiC_SavegamesList.ListEntry listEntry = __instance.savesList.SelectedEntry.GetEntry();

                // The folder is <user game data dir>/RebirthData/Scenarios/<worldName>/<saveName>;
                // it is deleted recursively only if it exists, so saves without one pass through
                // untouched.
                string path = GameIO.GetUserGameDataDir() + "/RebirthData/Scenarios";
                string savePath = path + "/" + listEntry.worldName + "/" + listEntry.saveName;

                if (Directory.Exists(savePath))
                {
                    Directory.Delete(savePath, true);
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(XUiC_NewContinueGame))]
        [HarmonyPatch("OnOpen")]
        public class OnOpenPatch
        {
            public static bool Prefix(XUiC_NewContinueGame __instance)
            {
                CustomGameOptions.LoadGameOptions(null, __instance.isContinueGame);
                return true;
            }
        }
    }
}
