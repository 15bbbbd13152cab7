/*
 * Sets one part slot of a vehicle to a named item with a given use count and quality, or clears
 * the slot when the name is blank. Setup or read fills six fields, and write sends them in the
 * order read takes them. Any receiver updates the slot in the vehicle's itemValues array. When the
 * receiver is the server, it also sends the same values out again and passes senderId to
 * SendPackage.
 */
using UnityEngine.Scripting;

[Preserve]
public class NetPackageVehicleUpdatePartRebirth : NetPackage
{
    private int senderId;
    private int currentVehicleID;
    private int slotNumber;
    private float currentItemUseTimes;
    private int itemQuality;
    private string currentItemName;

    public NetPackageVehicleUpdatePartRebirth Setup(int _senderId, int _currentVehicleID, int _slotNumber, float _currentItemUseTimes, int _itemQuality, string _currentItemName)
    {
        this.senderId = _senderId;
        this.currentVehicleID = _currentVehicleID;
        this.slotNumber = _slotNumber;
        this.currentItemUseTimes = _currentItemUseTimes;
        this.itemQuality = _itemQuality;
        this.currentItemName = _currentItemName;
        return this;
    }

    public override void read(PooledBinaryReader _br)
    {
        this.senderId = _br.ReadInt32();
        this.currentVehicleID = _br.ReadInt32();
        this.slotNumber = _br.ReadInt32();
        this.currentItemUseTimes = _br.ReadSingle();
        this.itemQuality = _br.ReadInt32();
        this.currentItemName = _br.ReadString();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.senderId);
        _bw.Write(this.currentVehicleID);
        _bw.Write(this.slotNumber);
        _bw.Write(this.currentItemUseTimes);
        _bw.Write(this.itemQuality);
        _bw.Write(this.currentItemName);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;
        EntityVehicleRebirth entity = GameManager.Instance.World.GetEntity(this.currentVehicleID) as EntityVehicleRebirth;
        if ((UnityEngine.Object)entity == (UnityEngine.Object)null)
        {
            return;
        }
        // A missing itemValues array or a slot outside 0 to Length - 1 drops the update; for
        // example, slotNumber 4 with four slots returns here.
        if (entity.itemValues == null || this.slotNumber < 0 || this.slotNumber >= entity.itemValues.Length)
        {
            return;
        }
        // Trim makes a name made only of spaces count as blank, which clears the slot.
        if (this.currentItemName.Trim().Length > 0)
        {
            // If GetItem returns null, the slot stays as it was and nothing is forwarded.
            ItemValue itemValue = ItemClass.GetItem(this.currentItemName);
            if (itemValue != null)
            {
                itemValue.UseTimes = this.currentItemUseTimes;
                // Quality is narrowed to ushort, so it must stay within 0 to 65535; for example,
                // 70000 would become 4464.
                itemValue.Quality = (ushort)this.itemQuality;
                entity.itemValues[slotNumber] = itemValue;
                // Only the server forwards. Clients that receive the forwarded copy apply it and
                // stop, since they fail this check.
                if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageVehicleUpdatePartRebirth>().Setup(this.senderId, this.currentVehicleID, this.slotNumber, this.currentItemUseTimes, this.itemQuality, this.currentItemName), false, -1, this.senderId, -1);
            }
        }
        else
        {
            entity.itemValues[slotNumber] = ItemValue.None;
            if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageVehicleUpdatePartRebirth>().Setup(this.senderId, this.currentVehicleID, this.slotNumber, this.currentItemUseTimes, this.itemQuality, this.currentItemName), false, -1, this.senderId, -1);
        }
    }
    public override int GetLength() => 10; // Length of the data
}
