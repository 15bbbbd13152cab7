/// <summary>
/// Sent by the server to the client of the player named: puts count of the item into that
/// player's backpack there (RebirthUtilities.addToPlayerBag) with the sound, as a picked up arrow
/// or bolt goes back to the player who shot it.
/// </summary>
public class NetPackageAddPlayerItem : NetPackage
{
    private string itemName;
    private int entityId;
    private int count;
    private string sound;

    public NetPackageAddPlayerItem Setup(string itemName, int entityId, int count, string sound)
    {
        this.itemName = itemName;
        this.entityId = entityId;
        this.count = count;
        this.sound = sound;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.itemName = _br.ReadString();
        this.entityId = _br.ReadInt32();
        this.count = _br.ReadInt32();
        this.sound = _br.ReadString();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.itemName);
        _bw.Write(this.entityId);
        _bw.Write(this.count);
        _bw.Write(this.sound);
    }

    public override int GetLength()
    {
        return 8 + this.itemName.Length * 2 + this.sound.Length * 2;
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
        {
            return;
        }
        EntityPlayer player = _world.GetEntity(this.entityId) as EntityPlayer;
        if (player != null)
        {
            RebirthUtilities.addToPlayerBag(ItemClass.GetItem(this.itemName), player, this.count, this.sound);
        }
    }
}
