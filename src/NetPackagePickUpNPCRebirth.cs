/// <summary>
/// Carries an entity id and a player id as two Int32 values and passes the pick-up to
/// RebirthUtilities. A world that is not remote calls CollectEntityServer, and a remote world calls
/// CollectEntityClient with the same ids.
/// </summary>
public class NetPackagePickUpNPCRebirth : NetPackage
{
	private int _entityId;

	private int _playerId;

	public NetPackagePickUpNPCRebirth Setup(int entityId, int playerId)
	{
		_entityId = entityId;
		_playerId = playerId;
		return this;
	}

	public override void read(PooledBinaryReader br)
	{
		_entityId = br.ReadInt32();
		_playerId = br.ReadInt32();
	}

	public override void write(PooledBinaryWriter bw)
	{
		base.write(bw);
		bw.Write(_entityId);
		bw.Write(_playerId);
	}

	public override int GetLength()
	{
		return 2 * 4;
	}

	public override void ProcessPackage(World world, GameManager callbacks)
	{
		if (world == null)
		{
			return;
		}
		if (!world.IsRemote())
		{
            RebirthUtilities.CollectEntityServer(_entityId, _playerId);
		} else {
            RebirthUtilities.CollectEntityClient(_entityId, _playerId);
        }
	}
}
