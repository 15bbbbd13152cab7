// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>The HUD's list of the player's companions, under the party list; yOffset is its height on screen.</summary>
public class XUiC_CompanionEntryList : XUiController
{
	public float yOffset;
	public List<XUiC_CompanionEntry> entryList = new List<XUiC_CompanionEntry>();

	/// <summary>Shows a companion in each row, in order; the rows left over show none.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RefreshPartyList()
	{
		CompanionGroup companions = xui.playerUI.entityPlayer.Companions;
		for (int i = 0; i < entryList.Count; i++)
		{
			entryList[i].SetCompanion(i < companions.Count ? companions[i] : null);
		}
	}
}
