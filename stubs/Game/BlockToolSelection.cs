// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The edit mode's area selection.</summary>
public class BlockToolSelection
{
	public static BlockToolSelection Instance = new BlockToolSelection();
	public bool SelectionActive;
}
