/// <summary>
/// Carries a vehicle spawn request tied to a block position. Setup or read fills the public fields,
/// and write sends them in the order read takes them: class name, item values, x, y, z, durability,
/// owner. The receiver finds the driveable loot container tile entity at that position and starts
/// RebirthUtilities.SpawnVehicleCoroutine. The coroutine gets the package's item values,
/// durability, class name and owner, plus health, gas, oil and rotation from the tile entity.
/// </summary>
public class NetPackageSpawnVehicleRebirth : NetPackage
{
    public string className;
    public ItemValue[] itemValues;
    public int blockPosX;
    public int blockPosY;
    public int blockPosZ;
    public float durability;
    public int ownerID;

    public NetPackageSpawnVehicleRebirth Setup(string _className, ItemValue[] _itemValues, int _blockPosX, int _blockPosY, int _blockPosZ, float _durability,int _ownerID)
    {
        this.className = _className;
        this.itemValues = _itemValues;
        this.blockPosX = _blockPosX;
        this.blockPosY = _blockPosY;
        this.blockPosZ = _blockPosZ;
        this.durability = _durability;
        this.ownerID = _ownerID;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        className = _reader.ReadString();
        itemValues = GameUtils.ReadItemValueArray(_reader);
        blockPosX = _reader.ReadInt32();
        blockPosY = _reader.ReadInt32();
        blockPosZ = _reader.ReadInt32();
        durability = _reader.ReadSingle();
        ownerID = _reader.ReadInt32();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(className);
        GameUtils.WriteItemValueArray(_writer, itemValues);
        _writer.Write(blockPosX);
        _writer.Write(blockPosY);
        _writer.Write(blockPosZ);
        _writer.Write(durability);
        _writer.Write(ownerID);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        Vector3i position = new Vector3i(this.blockPosX, this.blockPosY, this.blockPosZ);
        // The chunk is needed only for its ClrIdx, which GetTileEntity takes together with the
        // position.
        Chunk chunk = (Chunk)GameManager.Instance.World.GetChunkFromWorldPos(position);
        // If no driveable loot container tile entity sits there, nothing is spawned. Otherwise
        // GetBlockAngle turns the block's rotation into an angle, and the coroutine runs on
        // GameManager across frames.
        if (_world.GetTileEntity(chunk.ClrIdx, position) is TileEntityDriveableLootContainer tileEntity)
            GameManager.Instance.StartCoroutine(RebirthUtilities.SpawnVehicleCoroutine(position, itemValues, tileEntity.vehicleHealth, tileEntity.GasPerc, tileEntity.OilPerc, durability, tileEntity.vehicleHealth, RebirthUtilities.GetBlockAngle(tileEntity.blockValue.rotation),className,ownerID));
    }
    public override int GetLength()
    {
        return 26;
    }
}
