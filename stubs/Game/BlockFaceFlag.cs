// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The faces of a block, as flags.</summary>
[System.Flags]
public enum BlockFaceFlag
{
	None = 0,
	Top = 1,
	Bottom = 2,
	North = 4,
	West = 8,
	South = 16,
	East = 32,
	All = 63
}
