// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;

/// <summary>A quest as quests.xml declares it; the declared quests are kept by ID.</summary>
public class QuestClass
{
	public static readonly Dictionary<string, QuestClass> s_Quests = new Dictionary<string, QuestClass>(StringComparer.OrdinalIgnoreCase);

	public string ID;
	public string Name = "";
	public string Offer = "";
	/// <summary>Scales the sleepers spawned in the POI the quest sends the player to.</summary>
	public float SpawnMultiplier = 1f;
	public int DifficultyTier;
	/// <summary>How doing the quest raises the player's game stage: by a share of it, and by a bonus.</summary>
	public float GameStageMod;
	public float GameStageBonus;
	/// <summary>How many of the chosen rewards the player may pick.</summary>
	public int RewardChoicesCount = 1;

	/// <summary>A new quest of the declared class with this ID, or null when none is declared.</summary>
	public static Quest CreateQuest(string _id) => _id != null && s_Quests.TryGetValue(_id, out QuestClass questClass) ? new Quest(questClass.ID) : null;
}
