// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One reward of a quest, with the text the reward windows show.</summary>
public class BaseReward
{
	public string ID;
	public string Value;
	public string Description = "";
	public string ValueText = "";
	public Quest OwnerQuest;
	/// <summary>Where it stands in the quest's rewards; a chosen reward is one the player may pick.</summary>
	public int RewardIndex;
	public bool isChosenReward;
	public string Icon = "";
	public string IconAtlas = "";

	public virtual void SetupReward()
	{
	}
}
