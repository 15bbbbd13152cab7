/*
 * A Harmony postfix rewrites the "queststier" binding of the quest window. It formats the
 * localized tier description from faction 1's current tier as a Roman numeral, the faction points
 * and a computed cost. Other bindings, and a missing local player, leave the original value.
 */
using System;
using HarmonyLib;


namespace Harmony.XUiC_QuestWindowGroupPatches
{
    [HarmonyPatch(typeof(XUiC_QuestWindowGroup))]
    [HarmonyPatch("GetBindingValue")]
    public class GetBindingValuePatch
    {
        public static void Postfix(XUiC_QuestWindowGroup __instance, ref bool __result, ref string _value, string _bindingName)
        {
            if (_bindingName == "queststier")
            {
                EntityPlayerLocal playerLocal = __instance.xui.playerUI.entityPlayer;
                if ((UnityEngine.Object)playerLocal != (UnityEngine.Object)null)
                {
                    // Calculate the factionpoints needed to reach the next tier
                    int currenttier = playerLocal.QuestJournal.GetCurrentFactionTier(1, 0);
                    int nextcost = 0;
                    // nextcost is customJobsToNextTier times the sum of 1 through the current
                    // tier. For example, with 10 jobs per tier at tier 3, it is 10 + 20 + 30 = 60.
                    // At tier 0 it stays 0.
                    for (int i = 1; i <= currenttier; i++)
                    {
                        nextcost += i * RebirthVariables.customJobsToNextTier;
                    }
                    // The format arguments, in order, are the tier numeral, the current faction
                    // points for faction 1 and nextcost.
                    _value = string.Format(Localization.Get("xuiQuestTierDescription"), ValueDisplayFormatters.RomanNumber(playerLocal.QuestJournal.GetCurrentFactionTier(1, 0)),
                        playerLocal.QuestJournal.GetQuestFactionPoints(1), nextcost);
                }
            }
        }
    }
}
