// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The blocks of a chunk at four heights (y to y | 3).</summary>
public class ChunkBlockLayer
{
	readonly BlockValue[] blocks = new BlockValue[16 * 4 * 16];

	public BlockValue GetAt(int _x, int _y, int _z) => blocks[_x + (_z << 4) + ((_y & 3) << 8)];

	public void SetAt(int _x, int _y, int _z, BlockValue _bv) => blocks[_x + (_z << 4) + ((_y & 3) << 8)] = _bv;
}
