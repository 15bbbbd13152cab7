/// <summary>
/// Sent by the server to one client to show or hide a scenario display there. Display 1 is the
/// purge display (the POI's sleeper volume counts).
/// </summary>
public class NetPackageSetScenarioDisplay : NetPackage
{
    private int display;
    private bool show;

    public NetPackageSetScenarioDisplay Setup(int _display, bool _show)
    {
        this.display = _display;
        this.show = _show;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.display = _br.ReadInt32();
        this.show = _br.ReadBoolean();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.display);
        _bw.Write(this.show);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;

        if (this.display == 1)
        {
            RebirthVariables.purgeDisplay = this.show;
        }
    }

    public override int GetLength() => 5;
}
