/*
 * Replaces the companion list refresh and skips the original. The list is shifted by -40 on y for
 * each party member beyond the player. Its entries are then filled with the player's companions in
 * order, and any remaining entries are cleared.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;
using RebirthUtils.Classes;
using static RebirthUtils.Classes.RebirthUtilities;

namespace Harmony.XUiC_CompanionEntryListPatches
{
    [HarmonyPatch(typeof(XUiC_CompanionEntryList))]
    [HarmonyPatch("RefreshPartyList")]
    public class RefreshPartyListPatch
    {
        public static bool Prefix(XUiC_CompanionEntryList __instance)
        {
            int num = 0;
            EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
            int num2 = 0;
            if (entityPlayer.Party != null)
            {
                // Example: a party of 3 gives (3 - 1) * 40 = 80, so the list sits at yOffset - 80;
                // with no party it stays at yOffset.
                num2 = (entityPlayer.Party.MemberList.Count - 1) * 40;
            }
            __instance.viewComponent.Position = new Vector2i(__instance.viewComponent.Position.x, (int)__instance.yOffset - num2);
            // The transform is set as well, so the new position shows at once.
            __instance.viewComponent.UiTransform.localPosition = new Vector3((float)__instance.viewComponent.Position.x, (float)__instance.viewComponent.Position.y);
            if (entityPlayer.Companions != null)
            {
                for (int i = 0; i < entityPlayer.Companions.Count; i++)
                {
                    EntityAlive companion = entityPlayer.Companions[i];
                    // Companions beyond the entry count are not shown.
                    if (num < __instance.entryList.Count)
                    {
                        __instance.entryList[num++].SetCompanion(companion);
                    }
                    else
                    {
                        break;
                    }
                }
                // Clears leftover entries so that none keeps a companion from an earlier refresh.
                while (num < __instance.entryList.Count)
                {
                    __instance.entryList[num++].SetCompanion(null);
                }
            }
            else
            {
                for (int j = 0; j < __instance.entryList.Count; j++)
                {
                    __instance.entryList[j].SetCompanion(null);
                }
            }
            return false;
        }
    }
}
