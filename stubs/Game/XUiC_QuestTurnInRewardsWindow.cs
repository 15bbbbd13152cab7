// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// The window where a player turning in a quest picks rewards: its entries (the reward slots),
/// the quest's rewards in order, and the entries chosen. SetupOptions binds the quest's chosen
/// rewards to the entries, as many as the quest lets the player pick.
/// </summary>
public class XUiC_QuestTurnInRewardsWindow : XUiController
{
	public Quest currentQuest;
	public XUiC_QuestTurnInEntry[] entryList = new XUiC_QuestTurnInEntry[0];
	public List<BaseReward> rewardList = new List<BaseReward>();
	public List<XUiC_QuestTurnInEntry> selectedEntryList = new List<XUiC_QuestTurnInEntry>();
	public XUiC_QuestTurnInEntry selectedEntry;
	public int optionCount;

	public override void Init()
	{
		base.Init();
		entryList = GetChildrenByType<XUiC_QuestTurnInEntry>();
	}

	/// <summary>The entry picked last; picking one marks it chosen and adds it to the chosen ones.</summary>
	public XUiC_QuestTurnInEntry SelectedEntry
	{
		get => selectedEntry;
		set
		{
			selectedEntry = value;
			if (value != null && !selectedEntryList.Contains(value))
			{
				value.Chosen = true;
				selectedEntryList.Add(value);
			}
		}
	}

	public void TurnInEntryPressed(XUiController _sender, int _mouseButton)
	{
		SelectedEntry = (XUiC_QuestTurnInEntry)_sender;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetupOptions()
	{
		optionCount = 0;
		selectedEntry = null;
		selectedEntryList.Clear();
		rewardList = new List<BaseReward>(currentQuest.Rewards);
		foreach (XUiC_QuestTurnInEntry entry in entryList)
		{
			entry.OnPress -= TurnInEntryPressed;
			entry.SetBaseReward(null);
		}
		foreach (BaseReward reward in rewardList)
		{
			if (reward.isChosenReward && optionCount < currentQuest.QuestClass.RewardChoicesCount && optionCount < entryList.Length)
			{
				entryList[optionCount].SetBaseReward(reward);
				entryList[optionCount++].OnPress += TurnInEntryPressed;
			}
		}
	}
}
