/// <summary>
/// Tile entity of a manually powered light: the power it has left.
/// </summary>
public class TileEntityManualLightRebirth : TileEntity
{
    public int powerCount = 0;

    public TileEntityManualLightRebirth(Chunk _chunk) : base(_chunk)
    {
    }

    public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
    {
        base.read(_br, _eStreamMode);
        powerCount = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
    {
        base.write(_bw, _eStreamMode);
        _bw.Write(powerCount);
    }
}
