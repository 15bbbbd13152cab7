/// <summary>
/// Tile entity of a farm plot: the water it holds and the most it can hold.
/// </summary>
public class TileEntityFarmPlotRebirth : TileEntity
{
    public int waterCount = 0;
    public int waterMax = 6;

    public TileEntityFarmPlotRebirth(Chunk _chunk) : base(_chunk)
    {
    }

    public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
    {
        base.read(_br, _eStreamMode);
        waterCount = _br.ReadInt32();
        waterMax = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
    {
        base.write(_bw, _eStreamMode);
        _bw.Write(waterCount);
        _bw.Write(waterMax);
    }
}
