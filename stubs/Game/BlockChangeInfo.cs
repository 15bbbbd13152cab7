// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One block change: where, and the block set there.</summary>
public class BlockChangeInfo
{
}
