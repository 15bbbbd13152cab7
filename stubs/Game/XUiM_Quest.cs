// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>The UI's view of quests.</summary>
public class XUiM_Quest
{
	/// <summary>The quest's rewards as one line of text: each reward's description, comma separated.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetQuestRewards(Quest _quest, EntityPlayer _player)
	{
		var texts = new List<string>();
		foreach (BaseReward reward in _quest.Rewards)
		{
			texts.Add(reward.Description);
		}
		return string.Join(", ", texts);
	}
}
