// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A chunk of the world; ClrIdx is the cluster it belongs to.</summary>
public class Chunk
{
	public int ClrIdx;
}
