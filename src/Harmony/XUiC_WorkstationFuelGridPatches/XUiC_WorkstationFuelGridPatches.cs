/*
 * Replaces the fuel grid's TurnOn and TurnOff so that a block whose HasAnim property equals
 * "skipBurningSound" toggles silently. Both prefixes return false, so the originals never run.
 * Each one sets isOn, passes it to the workstation through SetIsBurning, and swaps the toggle
 * label and the flame colour if a flame icon exists.
 */
using HarmonyLib;
namespace Harmony.XUiC_WorkstationFuelGridPatches
{

    [HarmonyPatch(typeof(XUiC_WorkstationFuelGrid))]
    [HarmonyPatch("TurnOn")]
    public class TurnOnPatch
    {
        public static bool Prefix(XUiC_WorkstationFuelGrid __instance)
        {
            bool flag = false;
            // The property is checked with ContainsKey first, so blocks without HasAnim keep their
            // sound.
            if (__instance.WorkstationData.TileEntity.blockValue.Block.Properties.Values.ContainsKey("HasAnim"))
            {
                if (__instance.WorkstationData.TileEntity.blockValue.Block.Properties.Values["HasAnim"] == "skipBurningSound")
                {
                    flag = true;
                }
            }
            // The burn sound plays only on an actual off-to-on change, so repeated calls stay
            // quiet.
            if (!__instance.isOn && !flag)
            {
                Audio.Manager.PlayInsidePlayerHead("forge_burn_fuel", -1, 0f, false, false);
            }
            __instance.isOn = true;
            __instance.WorkstationData.SetIsBurning(__instance.isOn);
            __instance.onOffLabel.ViewComponent.Text = __instance.turnOff;
            if (__instance.flameIcon != null)
            {
                __instance.flameIcon.ViewComponent.Color = __instance.flameOnColor;
            }
            return false;
        }
    }

    [HarmonyPatch(typeof(XUiC_WorkstationFuelGrid))]
    [HarmonyPatch("TurnOff")]
    public class TurnOffPatch
    {
        public static bool Prefix(XUiC_WorkstationFuelGrid __instance)
        {
            bool flag = false;
            if (__instance.WorkstationData.TileEntity.blockValue.Block.Properties.Values.ContainsKey("HasAnim"))
            {
                if (__instance.WorkstationData.TileEntity.blockValue.Block.Properties.Values["HasAnim"] == "skipBurningSound")
                {
                    flag = true;
                }
            }
            // Likewise, the fire-out sound plays only when the grid was on.
            if (__instance.isOn && !flag)
            {
                Audio.Manager.PlayInsidePlayerHead("forge_fire_die", -1, 0f, false, false);
            }
            __instance.isOn = false;
            __instance.WorkstationData.SetIsBurning(__instance.isOn);
            __instance.onOffLabel.ViewComponent.Text = __instance.turnOn;
            // Turning off also unlocks the stack in the first fuel slot.
            XUiC_ItemStack itemStack = __instance.itemControllers[0];
            if (itemStack != null)
            {
                itemStack.UnlockStack();
            }
            if (__instance.flameIcon != null)
            {
                __instance.flameIcon.ViewComponent.Color = __instance.flameOffColor;
            }
            return false;
        }
    }

}
