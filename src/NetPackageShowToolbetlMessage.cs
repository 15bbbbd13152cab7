/// <summary>
/// Sent by the server to one player's client: that player sees the message above the toolbelt,
/// with its sound ("" for none).
/// </summary>
public class NetPackageShowToolbetlMessage : NetPackage
{
    private string message;
    private int entityPlayerID;
    private string sound;

    /// <summary>
    /// Returns the package itself, so the call can chain straight after
    /// NetPackageManager.GetPackage.
    /// </summary>
    public NetPackageShowToolbetlMessage Setup(string _message, int _entityPlayerID, string _sound)
    {
        this.message = _message;
        this.entityPlayerID = _entityPlayerID;
        this.sound = _sound;
        return this;
    }

    /// <summary>
    /// Reads the fields in the order write puts them: message, player id, sound. Changing one side
    /// alone shifts every later field.
    /// </summary>
    public override void read(PooledBinaryReader _br)
    {
        this.message = _br.ReadString();
        this.entityPlayerID = _br.ReadInt32();
        this.sound = _br.ReadString();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.message);
        _bw.Write(this.entityPlayerID);
        _bw.Write(this.sound);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        // The message shows only on the client whose local player has this id. Where the id names
        // a remote player or no entity, the package does nothing.
        if (_world.GetEntity(this.entityPlayerID) is EntityPlayerLocal player)
        {
            GameManager.ShowTooltip(player, this.message, string.Empty, this.sound);
        }
    }

    public override int GetLength() => 8;
}
