/// <summary>
/// Synchronizes a water tank's stored water count, found by clrIdx and block position. Write and
/// read use the order x, y, z, clrIdx, count.
/// </summary>
public class NetPackageUpdateWaterTankRebirth : NetPackage
{
    private int clrIdx = 0;
    private int contentCount = 0;  
    private Vector3i blockPos;

    public NetPackageUpdateWaterTankRebirth Setup(int _clrIdx, Vector3i _blockPos, int _contentCount)
    {
        this.clrIdx = _clrIdx;
        this.contentCount = _contentCount;
        this.blockPos = _blockPos;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.blockPos = new Vector3i((float)_br.ReadInt32(), (float)_br.ReadInt32(), (float)_br.ReadInt32());
        this.clrIdx = _br.ReadInt32();
        this.contentCount = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.blockPos.x);
        _bw.Write(this.blockPos.y);
        _bw.Write(this.blockPos.z);
        _bw.Write(this.clrIdx);
        _bw.Write(this.contentCount);
    }
    public override int GetLength() => 20;

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        // A client only stores the received count in the tank's waterCount.
        if (!SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
        {
            // A position without a water tank tile entity is skipped.
            if (!(_world.GetTileEntity(this.clrIdx, this.blockPos) is TileEntityWaterTankRebirth tileEntity))
            {
                return;
            }
            tileEntity.waterCount = this.contentCount;
        }
        else
        {
            // The server stores the count, then sends out a new package with the same values
            // through ConnectionManager.SendPackage. A client that receives it takes the branch
            // above and stops, so it is not sent again.
            if (!(_world.GetTileEntity(this.clrIdx, this.blockPos) is TileEntityWaterTankRebirth tileEntity))
            {
                return;
            }
            tileEntity.waterCount = this.contentCount;
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageUpdateWaterTankRebirth>().Setup(this.clrIdx, this.blockPos, this.contentCount));
        }
    }
}
