/// <summary>
/// Tile entity of a planted crop: the ticks it has grown so far.
/// </summary>
public class TileEntityPlantGrowingRebirth : TileEntity
{
    public ulong AccumulatedTicks = 0;

    public TileEntityPlantGrowingRebirth(Chunk _chunk) : base(_chunk)
    {
    }

    public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
    {
        base.read(_br, _eStreamMode);
        AccumulatedTicks = _br.ReadUInt64();
    }

    public override void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
    {
        base.write(_bw, _eStreamMode);
        _bw.Write(AccumulatedTicks);
    }
}
