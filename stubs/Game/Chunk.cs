// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// A 16x16 column of the world at chunk position (X, Z) in cluster ClrIdx: its blocks in layers of
/// four heights, its water, its height map and surface normals, and the map colours drawn from them.
/// Its tile entities live in the world's map.
/// </summary>
public class Chunk
{
	public int ClrIdx;
	public int X;
	public int Z;
	/// <summary>The world that keeps its tile entities.</summary>
	public World world;
	public ushort[] mapColors;
	public byte[] m_HeightMap = new byte[256];
	public byte[] m_NormalX = new byte[256];
	public byte[] m_NormalY = new byte[256];
	public byte[] m_NormalZ = new byte[256];
	public ChunkBlockLayer[] m_BlockLayers = new ChunkBlockLayer[64];
	public bool bMapDirty = true;
	public readonly Dictionary<Vector3i, WaterValue> water = new Dictionary<Vector3i, WaterValue>();

	public long Key => WorldChunkCache.MakeChunkKey(X, Z, ClrIdx);

	public WaterValue GetWater(int _x, int _y, int _z) => water.TryGetValue(new Vector3i(_x, _y, _z), out WaterValue value) ? value : default;

	public Vector3i ToWorldPos(Vector3i _pos) => new Vector3i(X * 16 + _pos.x, _pos.y, Z * 16 + _pos.z);

	public BlockValue GetBlock(int _x, int _y, int _z) => m_BlockLayers[_y >> 2]?.GetAt(_x, _y, _z) ?? BlockValue.Air;

	/// <summary>Sets a block in its layer and raises the height map to it.</summary>
	public void SetBlockRaw(int _x, int _y, int _z, BlockValue _blockValue)
	{
		(m_BlockLayers[_y >> 2] ??= new ChunkBlockLayer()).SetAt(_x, _y, _z, _blockValue);
		if (!_blockValue.isair && _y > m_HeightMap[_x + _z * 16])
		{
			m_HeightMap[_x + _z * 16] = (byte)_y;
		}
		bMapDirty = true;
	}

	/// <summary>Draws the map colour of each column from its top block.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void updateFullMap()
	{
		mapColors ??= new ushort[256];
		for (int i = 0; i < 256; i++)
		{
			BlockValue top = GetBlock(i % 16, m_HeightMap[i], i / 16);
			mapColors[i] = top.Block.GetMapColor(top, UnityEngine.Vector3.up, m_HeightMap[i]).ToColor5();
		}
		bMapDirty = false;
	}

	/// <summary>The tile entities of the blocks in this chunk.</summary>
	public DictionaryList<Vector3i, TileEntity> GetTileEntities()
	{
		var found = new DictionaryList<Vector3i, TileEntity>();
		foreach (KeyValuePair<Vector3i, TileEntity> pair in world.tileEntities)
		{
			if (pair.Value.chunk == this)
			{
				found.Add(pair.Key, pair.Value);
			}
		}
		return found;
	}

	public void AddTileEntity(TileEntity _te)
	{
		_te.chunk = this;
		world.tileEntities[_te.ToWorldPos()] = _te;
	}

	public void RemoveTileEntityAt<T>(World _world, Vector3i _blockPosInChunk) where T : TileEntity
	{
		Vector3i pos = ToWorldPos(_blockPosInChunk);
		if (_world.GetTileEntity(pos) is T)
		{
			_world.tileEntities.Remove(pos);
		}
	}

	public enum LIGHT_TYPE
	{
		SUN,
		BLOCK
	}
}
