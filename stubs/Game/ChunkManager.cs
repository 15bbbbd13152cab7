// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Keeps the positions of the chunks the world needs and hands out, one at a time, the next chunk to load.</summary>
public class ChunkManager
{
	public readonly object lockObject = new object();
	public World m_World;
	public HashSetList<long> m_AllChunkPositions = new HashSetList<long>();
	public long[] allChunkPositionsCopy = new long[4096];

	public ChunkManager(World _world)
	{
		m_World = _world;
	}

	/// <summary>The first needed chunk not loaded yet; long.MaxValue when there is none.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public long GetNextChunkToProvide()
	{
		lock (lockObject)
		{
			foreach (long key in m_AllChunkPositions.list)
			{
				if (!m_World.ChunkCache.ContainsChunkSync(key))
				{
					return key;
				}
			}
		}
		return long.MaxValue;
	}

	/// <summary>Keeps the chunks around a position loaded.</summary>
	public class ChunkObserver
	{
		public Vector3 position;
		public int viewDim;
		public MapChunkDatabase mapDatabase = new MapChunkDatabase();
	}
}
