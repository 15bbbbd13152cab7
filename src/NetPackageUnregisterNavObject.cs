/// <summary>
/// Tells remote clients to remove a navigation marker. The icon name and the position are written
/// as a string and three full floats, read back in that order, and handed to
/// NavObjectManager.UnRegisterNavObjectByPosition.
/// </summary>
public class NetPackageUnregisterNavObject : NetPackage
{
    private string navIconName;
    private float posX;
    private float posY;
    private float posZ;

    public NetPackageUnregisterNavObject Setup(
    string navIconName,
    float _posX,
    float _posY,
    float _posZ)
    {
        this.navIconName = navIconName;
        posX = _posX;
        posY = _posY;
        posZ = _posZ;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        navIconName = _reader.ReadString();
        posX = _reader.ReadSingle();
        posY = _reader.ReadSingle();
        posZ = _reader.ReadSingle();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(navIconName);
        _writer.Write(posX);
        _writer.Write(posY);
        _writer.Write(posZ);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        // A local world returns here; only remote peers remove the marker.
        if (_world == null || !_world.IsRemote())
            return;
        EntityPlayerLocal primaryPlayer = GameManager.Instance.World.GetPrimaryPlayer();
        // Without a primary local player, nothing is unregistered.
        if (!((UnityEngine.Object)primaryPlayer != (UnityEngine.Object)null))
            return;
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(posX, posY, posZ);
        NavObjectManager.Instance.UnRegisterNavObjectByPosition(pos, navIconName);
    }
    public override int GetLength() => 6; // Length of the data
}
