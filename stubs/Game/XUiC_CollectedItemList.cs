// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The HUD list of what was just collected or learned.</summary>
public class XUiC_CollectedItemList : XUiController
{
	/// <summary>The crafting skills announced, in order.</summary>
	public readonly List<ProgressionValue> CraftingSkillNotifications = new List<ProgressionValue>();

	public void AddCraftingSkillNotification(ProgressionValue _progressionValue, bool _isReset = false)
	{
		CraftingSkillNotifications.Add(_progressionValue);
	}
}
