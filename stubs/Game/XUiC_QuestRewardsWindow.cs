// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The rewards of the quest picked in the journal; with none picked it shows its empty state.</summary>
public class XUiC_QuestRewardsWindow : XUiController
{
	public Quest currentQuest;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		switch (bindingName)
		{
			case "showempty":
				value = (currentQuest == null).ToString();
				return true;
			case "showquest":
				value = (currentQuest != null).ToString();
				return true;
		}
		return false;
	}
}
