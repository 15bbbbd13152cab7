// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The list of saved games.</summary>
public class XUiC_SavegamesList : XUiC_List<XUiC_SavegamesList.ListEntry>
{
	public class ListEntry
	{
		public string worldName;
		public string saveName;
	}
}
