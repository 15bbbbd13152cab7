// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class ChunkManager
{
	/// <summary>Keeps the chunks around a position loaded.</summary>
	public class ChunkObserver
	{
		public Vector3 position;
		public int viewDim;
		public MapChunkDatabase mapDatabase = new MapChunkDatabase();
	}
}
