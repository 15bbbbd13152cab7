/*
 * Syncs a chicken coop's accumulated tick count to remote clients. The coop is found by clrIdx and
 * block position, the count travels as an unsigned 64-bit value, and ProcessPackage stores it on
 * the matching TileEntityChickenCoopRebirth.
 */
using UnityEngine;

public class NetPackageUpdateCoopRebirth : NetPackage
{
    private int clrIdx;
    private Vector3i blockPos;
    private int blockID;
    private ulong accumulatedTicks;
    
    public NetPackageUpdateCoopRebirth Setup(int _clrIdx, Vector3i _blockPos, int _blockID, ulong _accumulatedTicks)
    {
        this.clrIdx = _clrIdx;
        this.blockPos = _blockPos;
        this.blockID = _blockID;
        this.accumulatedTicks = _accumulatedTicks;
        return this;
    }
    
    /// <summary>
    /// The wire order is position, clrIdx, ticks, blockID, which differs from Setup's parameter
    /// order; read and write must stay in step with each other.
    /// </summary>
    public override void read(PooledBinaryReader _br)
    {
        this.blockPos = new Vector3i((float)_br.ReadInt32(), (float)_br.ReadInt32(), (float)_br.ReadInt32());
        this.clrIdx = _br.ReadInt32();
        this.accumulatedTicks = _br.ReadUInt64();
        this.blockID = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(blockPos.x);
        _bw.Write(blockPos.y);
        _bw.Write(blockPos.z);
        _bw.Write(this.clrIdx);
        _bw.Write(accumulatedTicks);
        _bw.Write(blockID);
    }
    public override int GetLength() => 28;

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        if (!_world.IsRemote())
            return;
        // A missing tile entity, or one of another type, gives null here and the update is
        // dropped.
        TileEntityChickenCoopRebirth tileEntity = _world.GetTileEntity(this.clrIdx, this.blockPos) as TileEntityChickenCoopRebirth;
        if (tileEntity != null)
        {
            tileEntity.AccumulatedTicks = accumulatedTicks;
        }
    }
}
