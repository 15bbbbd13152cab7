// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A paged list window: all its entries, the ones the filter shows, and the selected row.</summary>
public class XUiC_List<T> : XUiController where T : class
{
	public readonly List<T> allEntries = new List<T>();
	public List<T> filteredEntries = new List<T>();
	public XUiC_ListEntry<T> SelectedEntry;

	public virtual void RebuildList(bool _resetFilter = false)
	{
		RefreshView(_resetFilter);
	}

	/// <summary>Shows allEntries again.</summary>
	public void RefreshView(bool _resetFilter = false, bool _resetPage = true)
	{
		filteredEntries.Clear();
		filteredEntries.AddRange(allEntries);
	}
}
