// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One row of a list window, showing one entry.</summary>
public class XUiC_ListEntry<T> : XUiController where T : class
{
	public T entry;

	public T GetEntry() => entry;
}
