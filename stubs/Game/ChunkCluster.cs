// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A cluster of chunks; it keeps the models (block entities) of the blocks that have one.</summary>
public class ChunkCluster
{
	public readonly Dictionary<Vector3i, BlockEntityData> blockEntities = new Dictionary<Vector3i, BlockEntityData>();

	public BlockEntityData GetBlockEntity(Vector3i _blockPos) => blockEntities.TryGetValue(_blockPos, out BlockEntityData data) ? data : null;
}
