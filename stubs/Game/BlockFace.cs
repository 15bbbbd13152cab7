// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A face of a block.</summary>
public enum BlockFace : byte
{
	Top,
	Bottom,
	North,
	West,
	South,
	East,
	None
}
