/*
 * Passes unless a quest with ID, compared without case, is in progress in the player's journal. An
 * ID that names no quest passes.
 */
using UnityEngine;

public class DialogRequirementPlayerNotHasQuestRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		Quest quest = QuestClass.CreateQuest(ID);
		bool flag2 = quest == null;
		if (flag2)
		{
			return true;
		}
		bool flag3 = quest != null;
		if (flag3)
		{
			QuestClass questClass = quest.QuestClass;
			bool flag4 = questClass != null;
			if (flag4)
			{
				// Quests in other states, such as completed ones, don't block.
				for (int i = 0; i < player.QuestJournal.quests.Count; i++)
				{
					bool flag5 = player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress;
					if (flag5)
					{
						bool flag6 = player.QuestJournal.quests[i].ID.ToLower() == ID.ToLower();
						if (flag6)
						{
							return false;
						}
					}
				}
				return true;
			}
		}
		return true;
	}
}
