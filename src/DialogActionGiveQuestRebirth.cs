/// <summary>
/// Adds the quest named by ID to the player's journal. It does nothing when ID names no quest. When
/// a quest with the same ID, compared without case, is already in progress, it shows the
/// "questunavailable" tooltip instead.
/// </summary>
public class DialogActionGiveQuestRebirth : DialogActionAddBuff
{
	public override void PerformAction(EntityPlayer player)
	{
		Quest quest = QuestClass.CreateQuest(ID);
		bool flag2 = quest == null;
		if (!flag2)
		{
			QuestClass questClass = quest.QuestClass;
			bool flag4 = questClass != null;
			if (flag4)
			{
				for (int i = 0; i < player.QuestJournal.quests.Count; i++)
				{
					bool flag3 = player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress;
					if (flag3)
					{
						bool flag5 = player.QuestJournal.quests[i].ID.ToLower() == ID.ToLower();
						if (flag5)
						{
							GameManager.ShowTooltip((EntityPlayerLocal)player, Localization.Get("questunavailable", false));
							return;
						}
					}
				}
				player.QuestJournal.AddQuest(quest, true);
			}
		}
	}
}
