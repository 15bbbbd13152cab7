/// <summary>
/// Asks the receiver to unhide an NPC by passing a parameter string and a position to
/// RebirthUtilities.UnhideNPC. The position travels as three whole numbers, so the receiver gets it
/// snapped down to block precision.
/// </summary>
public class NetPackageUnhideNPC : NetPackage
{
    private string parameter = "";
    private UnityEngine.Vector3 position;

    public NetPackageUnhideNPC Setup(string _parameter, UnityEngine.Vector3 _position)
    {
        parameter = _parameter;
        position = _position;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.parameter = _br.ReadString();
        this.position = new UnityEngine.Vector3((float)_br.ReadInt32(), (float)_br.ReadInt32(), (float)_br.ReadInt32());
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(parameter);
        // FloorToInt rounds toward negative infinity, so x = 12.7 is sent as 12 and x = -0.5 as
        // -1.
        _bw.Write(UnityEngine.Mathf.FloorToInt(position.x));
        _bw.Write(UnityEngine.Mathf.FloorToInt(position.y));
        _bw.Write(UnityEngine.Mathf.FloorToInt(position.z));
    }

    public override int GetLength() => 4;

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        RebirthUtilities.UnhideNPC(this.parameter, position);
    }
}
