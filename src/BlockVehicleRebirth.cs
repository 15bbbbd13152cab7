/// <summary>
/// A vehicle standing in the world as a block (a wreck to repair). Its loot container,
/// TileEntityDriveableLootContainer, keeps the vehicle's parts, durability and health, set up on
/// placing from the block's properties VehicleType, vehicle_entity_class and the spawn repaired
/// percentages. NetPackageSpawnVehicleRebirth turns it into the vehicle entity it names.
/// </summary>
public class BlockVehicleRebirth : BlockLoot
{
    public override void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
        if (_world.GetTileEntity(_chunk.ClrIdx, _blockPos) is TileEntityDriveableLootContainer)
            return;
        TileEntityDriveableLootContainer _te = new TileEntityDriveableLootContainer(_chunk);
        _te.localChunkPos = World.toBlock(_blockPos);
        _chunk.AddTileEntity(_te);
        _te.InitRepairableVehicleParts();
    }

    public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
    {
        base.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
        _chunk.RemoveTileEntityAt<TileEntityDriveableLootContainer>((World)_world, World.toBlock(_blockPos));
    }
}
