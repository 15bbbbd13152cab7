/// <summary>
/// Sends a chicken's new home block to remote clients. The three position ints and the entity id
/// are written and read in the same order, and ProcessPackage stores the position in the chicken's
/// homePos.
/// </summary>
public class NetPackageUpdateChickenHomeRebirth : NetPackage
{
    private Vector3i position;
    private int entityToUpdate;

    public NetPackageUpdateChickenHomeRebirth Setup(Vector3i _position, int _entityToUpdate)
    {
        this.position = _position;
        this.entityToUpdate = _entityToUpdate;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.position = new Vector3i((float)_br.ReadInt32(), (float)_br.ReadInt32(), (float)_br.ReadInt32());
        this.entityToUpdate = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.position.x);
        _bw.Write(this.position.y);
        _bw.Write(this.position.z);
        _bw.Write(this.entityToUpdate);
    }
    public override int GetLength() => 16;

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        
        // The host ignores the package; only remote worlds update their copy of the chicken.
        if (!_world.IsRemote()) return;

        Entity entity = _world.GetEntity(this.entityToUpdate);
        if (entity!= null)
        {
            // This is a direct cast, so the id must name an EntityAnimalChickenRebirth; any other
            // entity type throws InvalidCastException here.
            EntityAnimalChickenRebirth chicken = (EntityAnimalChickenRebirth)entity;
            chicken.homePos = position;
        }
    }
}
