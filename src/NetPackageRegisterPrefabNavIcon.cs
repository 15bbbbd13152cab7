/// <summary>
/// Sent by the server to one client: a map icon of the nav object class navIconName (a purge or
/// discovered POI waypoint) at the position, with its sprite and name ("" for the class's own). An
/// icon of that class already at that position is not added twice; NetPackageUnregisterNavObject
/// removes it.
/// </summary>
public class NetPackageRegisterPrefabNavIcon : NetPackage
{
    private string navIconName;
    private float posX;
    private float posY;
    private float posZ;
    private string spriteName;
    private string displayName;

    public NetPackageRegisterPrefabNavIcon Setup(string _navIconName, float _posX, float _posY, float _posZ, string _spriteName, string _displayName)
    {
        navIconName = _navIconName;
        posX = _posX;
        posY = _posY;
        posZ = _posZ;
        spriteName = _spriteName;
        displayName = _displayName;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        navIconName = _reader.ReadString();
        posX = _reader.ReadSingle();
        posY = _reader.ReadSingle();
        posZ = _reader.ReadSingle();
        spriteName = _reader.ReadString();
        displayName = _reader.ReadString();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(navIconName);
        _writer.Write(posX);
        _writer.Write(posY);
        _writer.Write(posZ);
        _writer.Write(spriteName);
        _writer.Write(displayName);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        // A client's icon, or the host's own player's (single player); a dedicated server has no
        // player to show it.
        if (_world == null)
            return;
        if (GameManager.Instance.World.GetPrimaryPlayer() == null)
            return;
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(posX, posY, posZ);
        if (NavObjectManager.Instance.NavObjectList.Exists(nav => nav.NavObjectClass?.NavObjectClassName == navIconName && nav.position == pos))
            return;
        NavObject navObject = NavObjectManager.Instance.RegisterNavObject(navIconName, pos, spriteName);
        if (displayName != "")
        {
            navObject.name = displayName;
        }
    }

    public override int GetLength() => 12;
}
