using HarmonyLib;

namespace Harmony.XUiC_QuestRewardsWindowPatches
{
    [HarmonyPatch(typeof(XUiC_QuestRewardsWindow))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        // Will update the title of the rewards window depending on if its surprise or not and hide the showquest binding for surprise
        public static void Postfix(XUiC_QuestRewardsWindow __instance, ref string value, string bindingName)
        {
            // Check if its infested version and update the title accordingly.
            if (RebirthVariables.customInfested == "hidesurprise")
            {
                // In hidesurprise mode the window always shows its empty state and hides the quest
                // section; other bindings keep the original values.
                if (bindingName == "showempty")
                {
                    value = "true";
                }
                else if (bindingName == "showquest")
                {
                    value = "false";
                }
            }
        }
    }
}
