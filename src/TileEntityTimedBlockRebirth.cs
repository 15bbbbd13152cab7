/// <summary>
/// Tile entity of the temporary and timed blocks: counts the scheduled updates its block has had.
/// </summary>
public class TileEntityTimedBlockRebirth : TileEntity
{
    public int duration = 0;

    public TileEntityTimedBlockRebirth(Chunk _chunk) : base(_chunk)
    {
    }

    public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
    {
        base.read(_br, _eStreamMode);
        duration = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw, TileEntity.StreamModeWrite _eStreamMode)
    {
        base.write(_bw, _eStreamMode);
        _bw.Write(duration);
    }
}
