/*
 * Declares a Harmony patch target on XUiM_Quest.GetQuestRewards but defines no prefix or postfix.
 */
using HarmonyLib;
namespace Harmony.XUiM_QuestPatches
{

    [HarmonyPatch(typeof(XUiM_Quest))]
    [HarmonyPatch("GetQuestRewards")]
    public class GetQuestRewardsPatch
    {
    }

}
