// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The world as blocks and patches see it: its blocks, tile entities, chunks and chunk clusters (the block models); World is the one implementation.</summary>
public abstract class WorldBase
{
	public readonly List<ChunkCluster> ChunkClusters = new List<ChunkCluster> { new ChunkCluster() };

	/// <summary>Whether the world is being edited: the game is in edit mode.</summary>
	public bool IsEditor() => GetGameManager() != null && GetGameManager().IsEditMode();

	public abstract BlockValue GetBlock(Vector3i _pos);
	public abstract BlockValue GetBlock(int _clrIdx, Vector3i _pos);
	public abstract void SetBlockRPC(Vector3i _blockPos, BlockValue _blockValue);
	public abstract void SetBlockRPC(int _clrIdx, Vector3i _blockPos, BlockValue _blockValue);
	public abstract GameManager GetGameManager();
	public abstract GameRandom GetGameRandom();
	public abstract WorldBlockTicker GetWBT();
	public abstract TileEntity GetTileEntity(int _clrIdx, Vector3i _pos);
	public abstract Chunk GetChunkFromWorldPos(Vector3i _blockPos);

	public Chunk GetChunkFromWorldPos(int _x, int _z) => GetChunkFromWorldPos(new Vector3i(_x, 0, _z));
	public abstract Entity GetEntity(int _entityId);

	public void SetBlockRPC(int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, sbyte _density) => SetBlockRPC(_clrIdx, _blockPos, _blockValue);

	/// <summary>The land claims: each claim block and the player who placed it; a claim covers LandClaimSize blocks around it.</summary>
	public readonly List<(Vector3i position, PersistentPlayerData owner)> landClaims = new List<(Vector3i, PersistentPlayerData)>();
	public int LandClaimSize = 41;

	bool Covers(Vector3i _claim, Vector3i _pos) => System.Math.Abs(_claim.x - _pos.x) <= LandClaimSize / 2 && System.Math.Abs(_claim.z - _pos.z) <= LandClaimSize / 2;

	public bool IsMyLandProtectedBlock(Vector3i _blockPos, PersistentPlayerData _lpRelative, bool _ignoreAllies = false) => landClaims.Exists(c => c.owner == _lpRelative && Covers(c.position, _blockPos));

	/// <summary>A block can be picked up unless someone else's land claim covers it.</summary>
	public virtual bool CanPickupBlockAt(Vector3i blockPos, PersistentPlayerData lpRelative) => !landClaims.Exists(c => c.owner != lpRelative && Covers(c.position, blockPos));
}
