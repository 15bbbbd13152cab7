// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The state a block keeps at its position (containers, workstations, growing plants ...).</summary>
public class TileEntity : ITileEntity
{
	public Chunk chunk;
	public Vector3i localChunkPos;
	public int entityId = -1;

	/// <summary>The entity the tile entity belongs to (a backpack, an NPC's pack); -1 for a block's.</summary>
	public int EntityId
	{
		get => entityId;
		set => entityId = value;
	}

	public TileEntity(Chunk _chunk)
	{
		chunk = _chunk;
	}

	public virtual void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
	{
	}

	public virtual void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
	{
	}

	public virtual void UpdateTick(World world)
	{
	}

	public virtual TileEntityType GetTileEntityType() => TileEntityType.None;

	public virtual void OnDestroy()
	{
	}

	/// <summary>The block it belongs to, as its world holds it.</summary>
	public BlockValue blockValue => chunk?.world?.GetBlock(ToWorldPos()) ?? BlockValue.Air;

	/// <summary>Its block's position in the world: the chunk's corner plus its place in the chunk.</summary>
	public Vector3i ToWorldPos() => chunk == null ? localChunkPos : chunk.ToWorldPos(localChunkPos);

	/// <summary>Whether a player has it open.</summary>
	public bool userAccessing;

	public bool IsUserAccessing() => userAccessing;

	public void SetUserAccessing(bool _bUserAccessing) => userAccessing = _bUserAccessing;

	public void setModified()
	{
	}

	public enum StreamModeRead
	{
		Persistency
	}

	public enum StreamModeWrite
	{
		Persistency
	}
}
