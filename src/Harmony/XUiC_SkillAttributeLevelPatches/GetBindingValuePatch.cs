/*
 * Postfix that overrides only the "buyicon" binding of a skill attribute level row, after the
 * game's own GetBindingValue has run.
 */
using HarmonyLib;
namespace Harmony.XUiC_SkillAttributeLevelPatches
{

    [HarmonyPatch(typeof(XUiC_SkillAttributeLevel))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_SkillAttributeLevel __instance, ref string _value, string _bindingName)
        {
            bool bIsValidLevel = __instance.CurrentSkill != null && __instance.CurrentSkill.ProgressionClass.MaxLevel >= __instance.level;
            EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
            bool bCouldLevelUp = false;
            bool bIsFullyLeveled = false;
            if (bIsValidLevel)
            {
                bIsFullyLeveled = __instance.CurrentSkill.Level >= __instance.level;
                bCouldLevelUp = (__instance.CurrentSkill.Level + 1 == __instance.level && __instance.CurrentSkill.Level + 1 <= __instance.CurrentSkill.CalculatedMaxLevel(entityPlayer));
            }
            if (_bindingName == "buyicon")
            {
                // The check icon appears once the skill's level has reached this row's level;
                // every other case gets the lock icon, including a level that could be bought
                // next.
                _value = (!bIsFullyLeveled) ? ((!bCouldLevelUp) ? "ui_game_symbol_lock" : "ui_game_symbol_lock") : "ui_game_symbol_check";
            }
        }
    }

}
