// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The quest journal's window group; {queststier} shows the player's tier with the traders.</summary>
public class XUiC_QuestWindowGroup : XUiController
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string _value, string _bindingName)
	{
		if (_bindingName == "queststier")
		{
			_value = ValueDisplayFormatters.RomanNumber(xui.playerUI.entityPlayer.QuestJournal.GetCurrentFactionTier(1));
			return true;
		}
		return false;
	}
}
