/// <summary>
/// Limits how many trader jobs a player may hold. It counts the player's unshared quests from
/// vanilla traders that are not started, in progress or ready to turn in, and passes while a slot
/// is left. A customMaxJobs of 0 always fails.
/// </summary>
public class DialogRequirementQuestStatusRebirth : BaseDialogRequirement
{
	public override RequirementTypes RequirementType
	{
		get
		{
			return RequirementTypes.QuestStatus;
		}
	}

	public override string GetRequiredDescription(EntityPlayer player)
	{
		return "";
	}

	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int num = RebirthVariables.customMaxJobs;
		bool flag = num == 0;
		bool result;

		if (flag)
		{
			result = false;
		}
		else
		{
			QuestStatuses questStatuses = EnumUtils.Parse<QuestStatuses>(this.Value, false);
			string iD = this.ID;
			int num2 = 0;
			int num3 = player.QuestJournal.GetCurrentFactionTier(talkingTo.NPCInfo.QuestFaction, 0, false);
			for (int i = 0; i < player.QuestJournal.quests.Count; i++)
			{
				bool isVanillaTrader = RebirthUtilities.IsVanillaTrader(player.QuestJournal.quests[i].QuestGiverID);
				bool flag2 = isVanillaTrader && player.QuestJournal.quests[i].SharedOwnerID == -1 && (player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress || player.QuestJournal.quests[i].CurrentState == Quest.QuestState.NotStarted || player.QuestJournal.quests[i].CurrentState == Quest.QuestState.TurnInReady);
				if (flag2)
				{
					num2++;
				}
			}
			// When not a client, the limit is 7 minus the faction tier minus held jobs, so tier 2
			// with 2 jobs gives 3 and passes. A client instead gets 3 at tiers 1–2, 2 at tiers 3–4
			// and 1 otherwise, minus held jobs, so tier 2 with 3 jobs gives 0 and fails.
			int num4 = 7 - (num3 + num2);
			if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient)
			{
				if (num3 == 1 || num3 == 2)
				{
					num4 = 3 - num2;
				}
				else if (num3 == 3 || num3 == 4)
				{
					num4 = 2 - num2;
				}
				else
				{
					num4 = 1 - num2;
				}
			}
			result = (num4 > 0);
		}
		return result;
	}

	private enum QuestStatuses
	{
		NotStarted,
		InProgress,
		TurnInReady,
		Completed,
		CanReceive,
		CannotReceive
	}
}
