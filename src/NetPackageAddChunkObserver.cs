/// <summary>
/// Sent by a client to the server, which adds a chunk observer at the position so the chunks
/// around it stay loaded (only the server registers observers).
/// </summary>
public class NetPackageAddChunkObserver : NetPackage
{
    private UnityEngine.Vector3 position;

    public NetPackageAddChunkObserver Setup(UnityEngine.Vector3 _position)
    {
        position = _position;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.position = new UnityEngine.Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(position.x);
        _bw.Write(position.y);
        _bw.Write(position.z);
    }

    public override int GetLength() => 12;

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        RebirthVariables.chunkObserver = GameManager.Instance.AddChunkObserver(position, false, 3, -1);
    }
}
