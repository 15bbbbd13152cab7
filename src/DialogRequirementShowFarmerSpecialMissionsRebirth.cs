/// <summary>
/// Passes when the chicken coop mission is open: its schematic cvar is 0 or missing, its quest
/// isn't in progress, and the player's ZalroDexAchievementFarmerTrader perk level is exactly 1.
/// </summary>
public class DialogRequirementShowFarmerSpecialMissionsRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int count = 0;

		var currentplayerlevel = player.Progression.GetLevel();
		float result = -1;
		if (player.Buffs.HasCustomVar("$ZalroDexChickenCoopSchematicUnlocked"))
		{
			result = player.Buffs.GetCustomVar("$ZalroDexChickenCoopSchematicUnlocked", 0);
		}
		else
		{
			result = 0f;
		}
		var karmafarmtrader = RebirthUtilities.GetPerkLevel(player, "ZalroDexAchievementFarmerTrader");
		// HasActiveQuest, and so its tooltip, runs only when the cvar reads 0.
		if (result == 0f && !HasActiveQuest(player, "quest_ZalroDexMissionChickenCoop") && karmafarmtrader == 1f)
		{
			count = count + 1;
		}

		if(count > 0)
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// Tells whether a quest with QuestID, compared without case, is in progress, and also shows
	/// the "ttAlreadyHaveActiveQuest" tooltip when it is. An ID that names no quest gives false.
	/// </summary>
	public bool HasActiveQuest(EntityPlayer player, string QuestID)
	{
		Quest quest = QuestClass.CreateQuest(QuestID);
		bool flag = quest == null;
		bool result;

		if (flag)
		{
			result = false;
		}
		else
		{
			bool flag2 = quest != null;
			if (flag2)
			{
				QuestClass questClass = quest.QuestClass;
				bool flag3 = questClass != null;
				if (flag3)
				{
					for (int i = 0; i < player.QuestJournal.quests.Count; i++)
					{
						bool flag4 = player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress;
						if (flag4)
						{
							bool flag5 = player.QuestJournal.quests[i].ID.ToLower() == QuestID.ToLower();
							if (flag5)
							{
								GameManager.ShowTooltip((EntityPlayerLocal)player, Localization.Get("ttAlreadyHaveActiveQuest"));
								return true;
							}
						}
					}
				}
			}
			result = false;
		}
		return result;
	}
}
