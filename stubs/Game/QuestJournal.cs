// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The quests a player holds.</summary>
public class QuestJournal
{
	public EntityPlayer OwnerPlayer;
	public List<Quest> quests = new List<Quest>();
	/// <summary>The quest the player has started at its spot (a POI job), if any.</summary>
	public Quest ActiveQuest;
	/// <summary>The faction points earned with each faction (trader) by its jobs, and the tier reached with it (1 until set).</summary>
	public readonly Dictionary<byte, int> questFactionPoints = new Dictionary<byte, int>();
	public readonly Dictionary<byte, int> factionTiers = new Dictionary<byte, int>();

	public int GetQuestFactionPoints(byte _factionID) => questFactionPoints.TryGetValue(_factionID, out int points) ? points : 0;

	public int GetCurrentFactionTier(byte _factionID, int _offset = 0, bool _allowExtraTierOverMax = false) => (factionTiers.TryGetValue(_factionID, out int tier) ? tier : 1) + _offset;

	/// <summary>Adds the quest and starts it.</summary>
	public void AddQuest(Quest _q, bool _notify = true)
	{
		_q.CurrentState = Quest.QuestState.InProgress;
		_q.OwnerJournal = this;
		quests.Add(_q);
	}

	/// <summary>Drops the quests shared by other players.</summary>
	public void RemoveAllSharedQuests() => quests.RemoveAll(q => q.SharedOwnerID != -1);

	/// <summary>Starts the quests not yet started.</summary>
	public void StartQuests()
	{
		foreach (Quest q in quests.FindAll(q => q.CurrentState == Quest.QuestState.NotStarted))
		{
			q.CurrentState = Quest.QuestState.InProgress;
		}
	}

	/// <summary>Fails every quest in progress.</summary>
	public void FailAllActivatedQuests()
	{
		foreach (Quest q in quests.FindAll(q => q.CurrentState == Quest.QuestState.InProgress))
		{
			q.CurrentState = Quest.QuestState.Failed;
		}
	}
}
