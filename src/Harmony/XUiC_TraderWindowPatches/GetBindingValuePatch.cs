using HarmonyLib;
namespace Harmony.XUiC_TraderWindowPatches
{

    /// <summary>
    /// Hides the trader restock display only when ScenarioSkip() is true.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_TraderWindow))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        // Binding used for restock window which we don't need with a custom game
        public static void Postfix(XUiC_TraderWindow __instance, ref string value, string bindingName)
        {
            // All other bindings keep the value the original produced.
            if (bindingName == "showrestock")
            {
                if (RebirthUtilities.ScenarioSkip())
                {
                    value = "false";
                }
            }
        }
    }

}
