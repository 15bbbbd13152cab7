/// <summary>
/// Tile entity of a water tank: the water it holds.
/// </summary>
public class TileEntityWaterTankRebirth : TileEntity
{
    public int waterCount = 0;

    public TileEntityWaterTankRebirth(Chunk _chunk) : base(_chunk)
    {
    }

    public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
    {
        base.read(_br, _eStreamMode);
        waterCount = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
    {
        base.write(_bw, _eStreamMode);
        _bw.Write(waterCount);
    }
}
