/// <summary>
/// Sent by a client when a hire is told to stay or guard: the server sets where it holds. With the
/// NPC's own id as the target it holds where it stands (stay); with the player's id it holds at
/// the player's centered position (guard). It looks the way the target looks, and it will respawn.
/// </summary>
public class NetPackageSetGuardPositionRebirth : NetPackage
{
	private int _entityId;

	private int _targetId;

	public NetPackageSetGuardPositionRebirth Setup(int entityId, int targetId)
	{
		_entityId = entityId;
		_targetId = targetId;
		return this;
	}

	public override void read(PooledBinaryReader br)
	{
		_entityId = br.ReadInt32();
		_targetId = br.ReadInt32();
	}

	public override void write(PooledBinaryWriter bw)
	{
		base.write(bw);
		bw.Write(_entityId);
		bw.Write(_targetId);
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
		EntityAliveV2 npc = world.GetEntity(_entityId) as EntityAliveV2;
		EntityAlive target = world.GetEntity(_targetId) as EntityAlive;
		if (npc == null || target == null)
		{
			return;
		}
		npc.guardPosition = target == npc ? npc.position : RebirthUtilities.CenterPosition(target.position);
		npc.bWillRespawn = true;
		npc.guardLookPosition = target.position + target.GetLookVector();
	}
}
