/*
 * Replaces the bag contents of a vehicle entity with a list of item stacks sent over the network.
 * The receiver applies them with SetSlots on the EntityVehicleRebirth that has the given id.
 */
using UnityEngine.Scripting;

[Preserve]
public class NetPackageVehicleUpdateBag : NetPackage
{
    private int lootEntityId;
    private ItemStack[] items;

    public NetPackageVehicleUpdateBag Setup(int entityID, ItemStack[] _items)
    {
        this.items = _items;
        this.lootEntityId = entityID;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.items = GameUtils.ReadItemStack(_br);
        this.lootEntityId = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        // The count goes out as a ushort before the stacks, which limits a bag to 65535 stacks.
        // The id follows the list that GameUtils.ReadItemStack takes in read.
        _bw.Write((ushort)this.items.Length);
        for (int index = 0; index < this.items.Length; ++index)
        {
            this.items[index].Write(_bw);
        }
        _bw.Write(this.lootEntityId);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        EntityVehicleRebirth entity = GameManager.Instance.World.GetEntity(this.lootEntityId) as EntityVehicleRebirth;
        if ((UnityEngine.Object)entity != (UnityEngine.Object)null)
            entity.bag.SetSlots(this.items);
    }
    public override int GetLength() => 16;
}
