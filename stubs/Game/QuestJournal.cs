// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The quests a player holds.</summary>
public class QuestJournal
{
	public EntityPlayer OwnerPlayer;
	public List<Quest> quests = new List<Quest>();

	/// <summary>Adds the quest and starts it.</summary>
	public void AddQuest(Quest _q, bool _notify = true)
	{
		_q.CurrentState = Quest.QuestState.InProgress;
		quests.Add(_q);
	}
}
