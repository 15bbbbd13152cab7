/*
 * An ID containing "quest_" in any case opens the OfferQuestRebirth window. It does nothing when
 * the ID names no quest, and shows "ttAlreadyHaveActiveQuest" when a quest with that ID is already
 * in progress.
 */
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;

public class DialogActionOpenDialogRebirth : DialogActionAddBuff
{
	public override void PerformAction(EntityPlayer player)
	{
		LocalPlayerUI uIForPlayer = LocalPlayerUI.GetUIForPlayer(player as EntityPlayerLocal);
		// ToLower makes "Quest_" and "QUEST_" match too.
		bool flag = ID.ToLower().Contains("quest_");
		if (flag)
		{
			Quest quest = QuestClass.CreateQuest(ID);
			bool flag2 = quest == null;
			if (flag2)
			{
				return;
			}
			bool flag3 = quest != null;
			if (flag3)
			{
				QuestClass questClass = quest.QuestClass;
				bool flag4 = questClass != null;
				if (flag4)
				{
					for (int i = 0; i < player.QuestJournal.quests.Count; i++)
					{
						bool flag5 = player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress;
						if (flag5)
						{
							bool flag6 = player.QuestJournal.quests[i].ID.ToLower() == ID.ToLower();
							if (flag6)
							{
								GameManager.ShowTooltip((EntityPlayerLocal)player, Localization.Get("ttAlreadyHaveActiveQuest", false));
								return;
							}
						}
					}
				}
			}

			uIForPlayer.windowManager.Open("OfferQuestRebirth", true, false, true);
		}
		else
		{
			// Any other ID is used directly as the name of the window to open.
			uIForPlayer.windowManager.Open(ID, true, false, true);
		}
	}
}
