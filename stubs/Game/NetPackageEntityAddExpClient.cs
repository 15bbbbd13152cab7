// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Gives experience to a player on its own client.</summary>
public class NetPackageEntityAddExpClient : NetPackage
{
	public int entityId;
	public int xp;
	public Progression.XPTypes xpType;

	public NetPackageEntityAddExpClient Setup(int _entityId, int _experience, Progression.XPTypes _xpType)
	{
		entityId = _entityId;
		xp = _experience;
		xpType = _xpType;
		return this;
	}

	public override void read(PooledBinaryReader _reader)
	{
		entityId = _reader.ReadInt32();
		xp = _reader.ReadInt32();
		xpType = (Progression.XPTypes)_reader.ReadByte();
	}

	public override void write(PooledBinaryWriter _writer)
	{
		_writer.Write(entityId);
		_writer.Write(xp);
		_writer.Write((byte)xpType);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
		(_world.GetEntity(entityId) as EntityAlive)?.Progression.AddLevelExp(xp, xpType == Progression.XPTypes.Kill ? "_xpFromKill" : "_xpOther", xpType);
	}
}
