/*
 * A Harmony prefix replaces how the turn-in window builds its reward choices. It detaches and
 * clears every entry slot, then filters the quest's rewards by the player's calculated level using
 * thresholds that differ in skip-scenario mode, and sorts the remaining rewards by RewardIndex.
 * Chosen-type rewards then fill slots until the passive-adjusted choice count or the slot count is
 * reached. The first slot takes the cursor, and a single option is selected automatically.
 */
using System;
using System.Linq;
using HarmonyLib;
using Platform;

namespace Harmony.XUiC_QuestTurnInRewardsWindowPatches
{
    [HarmonyPatch(typeof(XUiC_QuestTurnInRewardsWindow))]
    [HarmonyPatch("SetupOptions")]
    public class SetupOptionsPatch
    {
        public static bool Prefix(XUiC_QuestTurnInRewardsWindow __instance)
        {
            // How many rewards we want to show
            float rewardCount = EffectManager.GetValue(PassiveEffects.QuestTierMaxTurnIn, null, __instance.currentQuest.QuestClass.RewardChoicesCount, __instance.xui.playerUI.entityPlayer,
                null, default(FastTags<TagGroup.Global>), true, true, true, true, true, 1, true, false);
            // optionCount is reset here and counted again as slots are filled. optionsCount is the
            // next free slot index.
            __instance.optionCount = 0;
            // Keeping track of our rewards
            int optionsCount = 0;

            // Clear the rewards again
            if (__instance.selectedEntry != null)
            {
                __instance.SelectedEntry = null;
            }
            // Both lists are emptied so rewards from an earlier quest do not carry over.
            __instance.selectedEntryList.Clear();
            __instance.rewardList.Clear();

            // Clear our rewards
            for (int i = 0; i < __instance.entryList.Length; i++)
            {
                // The handler is removed before the slot is cleared, so a slot is never subscribed
                // twice across repeated calls.
                __instance.entryList[i].OnPress -= __instance.TurnInEntryPressed;
                __instance.entryList[i].SetBaseReward(null);
            }

            // Get calculated level
            EntityPlayer player = __instance.xui.playerUI.entityPlayer;
            ProgressionValue skillLuck = player.Progression.GetProgressionValue("perkDaringAdventurer");
            // myCalculatedLevel comes from the player and the perkDaringAdventurer progression
            // value. It is only compared with the thresholds below.
            float myCalculatedLevel = RebirthUtilities.GetCalculatedLevel(player, skillLuck);

            // Remove all the rewards our level isn't high enough for
            for (int i = 0; i < __instance.currentQuest.Rewards.Count; i++)
            {
                // canshow starts true, so null rewards and rewards without an ID are added
                // unfiltered.
                bool canshow = true;
                BaseReward baseReward = __instance.currentQuest.Rewards[i];
                if (baseReward != null)
                {
                    string rewardName = __instance.currentQuest.Rewards[i].ID;
                    if (__instance.currentQuest.Rewards[i].ID != null)
                    {
                        // In skip mode, blueprint rewards need level 1 and groupFRPerks needs 2.
                        // Otherwise, blueprints need 1, the expertise bundle needs 2 and
                        // groupFRPerks needs 3. For example, at level 2.5 outside skip mode,
                        // groupFRPerks is hidden and the bundle is shown.
                        if (RebirthUtilities.ScenarioSkip())
                        {
                            // Below Rewards are BPS tier 1 at level 1
                            if (rewardName.Contains("ZalroDexGeneticBlueprintTier") && myCalculatedLevel < 1f)
                            {
                                canshow = false;
                            }
                            else if (rewardName == "groupFRPerks" && myCalculatedLevel < 2f)
                            {
                                canshow = false;
                            }
                        }
                        else
                        {
                            // Below Rewards are BPS tier 1 at level 1
                            if (rewardName.Contains("ZalroDexGeneticBlueprintTier") && myCalculatedLevel < 1f)
                            {
                                canshow = false;
                            }
                            // This is a separate if, so the blueprint check above does not stop
                            // it.
                            if (rewardName.Contains("groupExpertiseXPQuestBundle") && myCalculatedLevel < 2f)
                            {
                                canshow = false;
                            }
                            else if (rewardName == "groupFRPerks" && myCalculatedLevel < 3f)
                            {
                                canshow = false;
                            }
                        }
                    }
                }
                if (canshow)
                {
                    __instance.rewardList.Add(__instance.currentQuest.Rewards[i]);
                }
            }

            // sort the list by reward index and here we add the rewardList.
            __instance.rewardList = __instance.rewardList.OrderBy(o => o.RewardIndex).ToList();
            // Only rewards with isChosenReward take a slot, so fixed rewards are skipped here.
            for (int i = 0; i < __instance.rewardList.Count; i++)
            {
                BaseReward baseReward = __instance.rewardList[i];
                // This unsubscribes the next free slot before it may be subscribed below, which
                // keeps at most one handler per slot.
                __instance.entryList[optionsCount].OnPress -= __instance.TurnInEntryPressed;
                if (baseReward.isChosenReward)
                {
                    __instance.entryList[optionsCount].SetBaseReward(baseReward);
                    __instance.entryList[optionsCount].Chosen = false;

                    __instance.entryList[optionsCount++].OnPress += new XUiEvent_OnPressEventHandler(__instance.TurnInEntryPressed);
                    __instance.optionCount++;
                    // The float count is compared exactly with the filled count. With rewardCount
                    // 3 and five slots, filling stops after three. The length check stops filling
                    // at the slot count in any case.
                    if (rewardCount == optionsCount || optionsCount >= __instance.entryList.Length)
                    {
                        break;
                    }
                }
            }

            // The cursor goes to slot 0 even when no option was filled.
            __instance.entryList[0].SelectCursorElement(true, false);
            // A single option is selected immediately, and bindings are refreshed so it shows as
            // chosen.
            if (__instance.optionCount == 1)
            {
                __instance.SelectedEntry = __instance.entryList[0];
                __instance.RefreshBindings(false);
            }

            return false;
        }
    }
}
