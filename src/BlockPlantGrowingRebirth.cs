/// <summary>
/// Growing plant that keeps the sun and block light last measured at it; a placed crop holds a
/// TileEntityPlantGrowingRebirth with the ticks it has grown.
/// </summary>
public class BlockPlantGrowingRebirth : BlockPlantGrowing
{
    public byte sunLight = 0;
    public byte blockLight = 0;

    public BlockPlantGrowingRebirth()
    {
        this.HasTileEntity = true;
    }

    public override void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
        TileEntityPlantGrowingRebirth _t = new TileEntityPlantGrowingRebirth(_chunk);
        _t.localChunkPos = World.toBlock(_blockPos);
        _chunk.AddTileEntity(_t);
    }

    public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
        _chunk.RemoveTileEntityAt<TileEntityPlantGrowingRebirth>((World)_world, World.toBlock(_blockPos));
    }
}
