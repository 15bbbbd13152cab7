// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Chunk keys: chunk x and z (24 bits each) and the cluster index (8 bits) in one long.</summary>
public class WorldChunkCache
{
	public static long MakeChunkKey(int _x, int _z, int _clrIdx)
	{
		return ((long)(_clrIdx & 0xFF) << 56) | ((long)(_z & 0xFFFFFF) << 24) | (long)(_x & 0xFFFFFF);
	}

	public static int extractClrIdx(long _key) => (int)((_key >> 56) & 0xFF);
}
