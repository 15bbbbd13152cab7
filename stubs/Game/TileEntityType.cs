// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The kinds of tile entity, by the number saved with each; mods use numbers of their own.</summary>
public enum TileEntityType
{
	None = 0,
	Loot = 5
}
