// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The world as blocks and patches see it: its blocks, tile entities, chunks and chunk clusters (the block models); World is the one implementation.</summary>
public abstract class WorldBase
{
	public readonly List<ChunkCluster> ChunkClusters = new List<ChunkCluster> { new ChunkCluster() };

	public bool IsEditor() => false;

	public abstract BlockValue GetBlock(Vector3i _pos);
	public abstract BlockValue GetBlock(int _clrIdx, Vector3i _pos);
	public abstract void SetBlockRPC(Vector3i _blockPos, BlockValue _blockValue);
	public abstract void SetBlockRPC(int _clrIdx, Vector3i _blockPos, BlockValue _blockValue);
	public abstract GameManager GetGameManager();
	public abstract GameRandom GetGameRandom();
	public abstract WorldBlockTicker GetWBT();
	public abstract TileEntity GetTileEntity(int _clrIdx, Vector3i _pos);
	public abstract Chunk GetChunkFromWorldPos(Vector3i _blockPos);
}
