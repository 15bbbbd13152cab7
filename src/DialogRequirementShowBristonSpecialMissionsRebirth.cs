/// <summary>
/// Passes when at least one of three missions is open to the player. Each mission needs its
/// schematic-unlocked cvar at 0 or missing, its quest not in progress, and a player level of at
/// least 30, 20 or 50.
/// </summary>
public class DialogRequirementShowBristonSpecialMissionsRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		int count = 0;
		
		var currentplayerlevel = player.Progression.GetLevel();
		float result = -1;
		if (player.Buffs.HasCustomVar("$ZalroDexSilencerSchematicUnlocked"))
		{
			result = player.Buffs.GetCustomVar("$ZalroDexSilencerSchematicUnlocked", 0);
		}
		else
		{
			result = 0f;
		}
		// HasActiveQuest runs only when the cvar reads 0, because && stops early, so its tooltip
		// appears only for missions whose schematic is still locked.
		if (result == 0f && !HasActiveQuest(player, "quest_ZalroDexEventNanos") && currentplayerlevel >= 30)
		{
			count = count + 1;
		}
		
		float result2 = -1;
		if (player.Buffs.HasCustomVar("$ZalroDexBrownPasteSchematicUnlocked"))
		{
			result2 = player.Buffs.GetCustomVar("$ZalroDexBrownPasteSchematicUnlocked", 0);
		}
		else
		{
			result2 = 0f;
		}
		// For example, a level 25 player with neither the brown paste schematic nor its quest
		// passes through this check alone.
		if (result2 == 0f && !HasActiveQuest(player, "quest_ZalroDexMissionBrownPaste") && currentplayerlevel >= 20)
		{
			count = count + 1;
		}
		
		float result3 = -1;
		if (player.Buffs.HasCustomVar("$ZalroDexAmmoMachineSchematicUnlocked"))
		{
			result3 = player.Buffs.GetCustomVar("$ZalroDexAmmoMachineSchematicUnlocked", 0);
		}
		else
		{
			result3 = 0f;
		}
		
		if (result3 == 0f && !HasActiveQuest(player, "quest_ZalroDexMissionAmmoMachine") && currentplayerlevel >= 50)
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
