/*
 * After each equipment slot update, and only when RebirthUtilities.ScenarioSkip() is true, hides
 * the slot's stack count and sets the bonus icon from the item's metadata.
 */
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;

namespace Harmony.XUiC_EquipmentStackPatches
{
    [HarmonyPatch(typeof(XUiC_EquipmentStack))]
    [HarmonyPatch("Update")]
    public class UpdatePatch
    {
        public static void Postfix(XUiC_EquipmentStack __instance, float _dt)
        {
            if (RebirthUtilities.ScenarioSkip())
            {
                if (__instance.stackValue != null)
                {
                    XUiV_Label stackLabel = (XUiV_Label)__instance.stackValue.ViewComponent;
                    stackLabel.Text = "";

                    ItemValue slotInfo = __instance.itemStack.itemValue;
                    XUiV_Sprite bonusTypeIcon = (XUiV_Sprite)__instance.GetChildById("bonusTypeIcon").ViewComponent;

                    // All four metadata keys must be present; the sprite then becomes
                    // "ui_game_symbol_" followed by the bonus value.
                    if (slotInfo != null && slotInfo.HasMetadata("bonus") && slotInfo.HasMetadata("level") && slotInfo.HasMetadata("type") && slotInfo.HasMetadata("active"))
                    {
                        bonusTypeIcon.SpriteName = "ui_game_symbol_" + (string)slotInfo.GetMetadata("bonus");
                    }
                    else
                    {
                        // Mods keep whatever icon the original set, while other items without
                        // bonus metadata get an empty sprite.
                        if (!slotInfo.IsMod)
                        {
                            bonusTypeIcon.SpriteName = "";
                        }
                    }
                    // Marks the sprite dirty so that the change is redrawn.
                    bonusTypeIcon.isDirty = true;
                }
            }
        }
    }
}
