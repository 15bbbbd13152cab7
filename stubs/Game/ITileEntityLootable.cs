// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A tile entity that holds loot.</summary>
public interface ITileEntityLootable : ITileEntity
{
	bool bTouched { get; set; }
	bool bWasTouched { get; set; }

	bool IsEmpty();
}
