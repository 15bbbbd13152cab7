// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The heat map: the activity noted in each chunk.</summary>
public class AIDirectorChunkEventComponent
{
	public readonly Dictionary<Vector3i, AIDirectorChunkData> activeChunks = new Dictionary<Vector3i, AIDirectorChunkData>();

	public AIDirectorChunkData GetChunkDataFromPosition(Vector3i _position, bool _createIfNeeded = false)
	{
		Vector3i key = World.toChunkXZ(_position);
		if (!activeChunks.TryGetValue(key, out AIDirectorChunkData data) && _createIfNeeded)
		{
			data = new AIDirectorChunkData();
			activeChunks[key] = data;
		}
		return data;
	}
}
