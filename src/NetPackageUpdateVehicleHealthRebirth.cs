/*
 * Sets a vehicle entity's health on the receiver, writing the value to both EntityAlive.Health and
 * the Health stat so the two agree.
 */
using UnityEngine.Scripting;

[Preserve]
public class NetPackageUpdateVehicleHealthRebirth : NetPackage
{
    private int vehicleHealth;
    private int vehicleEntityID;

    /// <summary>
    /// The parameter order is entity id then health, while the wire order in write and read is
    /// health then id.
    /// </summary>
    public NetPackageUpdateVehicleHealthRebirth Setup(int _vehicleEntityID, int _health)
    {
        this.vehicleHealth = _health;
        this.vehicleEntityID = _vehicleEntityID;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        vehicleHealth = _reader.ReadInt32();
        vehicleEntityID = _reader.ReadInt32();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(vehicleHealth);
        _writer.Write(vehicleEntityID);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        EntityAlive entity = _world.GetEntity(this.vehicleEntityID) as EntityAlive;
        if ((UnityEngine.Object)entity == (UnityEngine.Object)null)
            return;
        entity.Health = vehicleHealth;
        entity.Stats.Health.Value = vehicleHealth;
    }

    public override int GetLength() => 4;
}
