/// <summary>
/// Passes the server's day light length to a client. A packet processed where the connection is not
/// a client is answered with a new package that carries GamePrefs DayLightLength to the sender's
/// player id. A packet processed on a client stores its dayLightLength in
/// RebirthVariables.DayLightLength. Both directions use the same two Int32 fields.
/// </summary>
public class NetPackageGetServerVariablesRebirth : NetPackage {

	private int entityPlayerID;

	private int dayLightLength;

	public NetPackageGetServerVariablesRebirth Setup(int _entityPlayerID, int _dayLightLength) {
		entityPlayerID = _entityPlayerID;
		dayLightLength = _dayLightLength;
		return this;
	}

	public override void read(PooledBinaryReader _br) {

		this.entityPlayerID = _br.ReadInt32();
		this.dayLightLength = _br.ReadInt32();

	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(entityPlayerID);
		_bw.Write(dayLightLength);
	}

	public override int GetLength() {
		return 1 * 4;
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}

		if (!SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient) { // Server
			// The incoming dayLightLength is not used here; the reply is built from the server's
			// own setting.
			SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageGetServerVariablesRebirth>().Setup(entityPlayerID, GamePrefs.GetInt(EnumGamePrefs.DayLightLength)), _onlyClientsAttachedToAnEntity: false, entityPlayerID, -1, -1, null, 192);
		}
		else {
			RebirthVariables.DayLightLength = dayLightLength;
		}
	}
}
