// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Tells the clients an entity was hit, so they show it; the entity on this one machine already took the hit.</summary>
public class NetPackageDamageEntity : NetPackage
{
	public int entityId;
	public int strength;

	public NetPackageDamageEntity Setup(int _targetEntityId, DamageResponse _dmResponse)
	{
		entityId = _targetEntityId;
		strength = _dmResponse.ModStrength;
		return this;
	}

	public override void read(PooledBinaryReader _reader)
	{
		entityId = _reader.ReadInt32();
		strength = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer)
	{
		_writer.Write(entityId);
		_writer.Write(strength);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
	}
}
