// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The faces of a block, as flags.</summary>
[System.Flags]
public enum BlockFaceFlag
{
}
