// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A tile entity that holds loot.</summary>
public interface ITileEntityLootable
{
	bool bTouched { get; set; }
}
