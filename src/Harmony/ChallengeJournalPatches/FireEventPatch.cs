/*
 * After each challenge journal event, redeems every challenge of the event's Self entity that is
 * ready to complete and tagged autoredeem, and reports each one to QuestEventManager as completed.
 */
using HarmonyLib;

namespace Harmony.ChallengeJournalPatches
{
    [HarmonyPatch(typeof(ChallengeJournal))]
    [HarmonyPatch("FireEvent")]
    public class FireEventPatch
    {
        public static void Postfix(ChallengeJournal __instance, MinEventTypes _eventType, MinEventParams _params)
        {
            foreach (Challenges.Challenge allEvent in _params.Self.challengeJournal.Challenges)
            {
                // Challenges that are not ready, or lack the tag, are left unchanged.
                if (!allEvent.ReadyToComplete || !allEvent.ChallengeClass.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("autoredeem")))
                {
                    continue;
                }
                
                allEvent.ChallengeState = Challenges.Challenge.ChallengeStates.Redeemed;
                allEvent.Redeem();
                QuestEventManager.Current.ChallengeCompleted(allEvent.ChallengeClass, true);
            }
        }
    }
}
