/// <summary>
/// Tells the clients an NPC's new name (an NPC restored from its item keeps the name it had).
/// </summary>
public class NetPackageChangeNPCName : NetPackage
{
    private int entityId;
    private string name;

    public NetPackageChangeNPCName Setup(int _entityId, string _name)
    {
        entityId = _entityId;
        name = _name;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        entityId = _br.ReadInt32();
        name = _br.ReadString();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(entityId);
        _bw.Write(name);
    }

    public override int GetLength()
    {
        return 4 + name.Length * 2;
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        EntityAlive entity = _world?.GetEntity(entityId) as EntityAlive;
        if (entity != null)
        {
            entity.SetEntityName(name);
        }
    }
}
