// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A quest a player has taken: its rewards.</summary>
public class Quest
{
	public List<BaseReward> Rewards = new List<BaseReward>();
}
