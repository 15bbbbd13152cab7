// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A quest a player holds: its state, giver and rewards.</summary>
public class Quest
{
	public enum QuestState
	{
		NotStarted,
		InProgress,
		TurnInReady,
		Completed,
		Failed
	}

	public string ID;
	/// <summary>Set once the player has activated the quest's rally marker.</summary>
	public bool RallyMarkerActivated;
	public QuestState CurrentState = QuestState.NotStarted;
	public int QuestGiverID = -1;
	public int SharedOwnerID = -1;
	public List<BaseReward> Rewards = new List<BaseReward>();
	/// <summary>The journal of the player who holds the quest.</summary>
	public QuestJournal OwnerJournal;

	public Quest()
	{
	}

	public Quest(string _id)
	{
		ID = _id;
	}

	/// <summary>The text with the quest's variables filled in; the stand-in keeps none, so the text as it is.</summary>
	public string GetParsedText(string _text) => _text;

	public QuestClass QuestClass => ID != null && QuestClass.s_Quests.TryGetValue(ID, out QuestClass questClass) ? questClass : null;
}
