/// <summary>
/// A client's quick stack press, sent to the server, which holds the containers: the server runs
/// the quick stack for that player (mine: only into the player's own containers).
/// </summary>
public class NetPackageQuickStack : NetPackage
{
    private int playerID;
    private bool mine;

    public NetPackageQuickStack Setup(int playerID, bool mine)
    {
        this.playerID = playerID;
        this.mine = mine;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.playerID = _br.ReadInt32();
        this.mine = _br.ReadBoolean();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.playerID);
        _bw.Write(this.mine);
    }

    public override int GetLength()
    {
        return 5;
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
        {
            return;
        }
        EntityPlayer player = _world.GetEntity(this.playerID) as EntityPlayer;
        if (player != null)
        {
            RebirthUtilities.QuickStackOnClick(player, this.mine);
        }
    }
}
