// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Tells the other side that a player spawned; one machine has no other side to tell.</summary>
public class NetPackagePlayerSpawnedInWorld : NetPackage
{
	public RespawnType respawnReason;
	public Vector3i position;
	public int entityId;

	public NetPackagePlayerSpawnedInWorld Setup(RespawnType _respawnReason, Vector3i _position, int _entityId)
	{
		respawnReason = _respawnReason;
		position = _position;
		entityId = _entityId;
		return this;
	}

	public override void read(PooledBinaryReader _reader)
	{
		respawnReason = (RespawnType)_reader.ReadByte();
		position = new Vector3i(_reader.ReadInt32(), _reader.ReadInt32(), _reader.ReadInt32());
		entityId = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer)
	{
		_writer.Write((byte)respawnReason);
		_writer.Write(position.x);
		_writer.Write(position.y);
		_writer.Write(position.z);
		_writer.Write(entityId);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
	}
}
