/*
 * Forwards a damage XP event to RebirthUtilities.ProcessDamageXP. The fields are the held item
 * name, biome id, head-shot flag, player and target entity ids, and an event type, carried as a
 * string, an Int32, a boolean and three Int32 values. Read and write use this exact order, so
 * changing the order on only one side misaligns every later field.
 */
using UnityEngine.Scripting;

[Preserve]
public class NetPackageProcessDamageXP : NetPackage {

	private string heldItem;
	private int biomeID;
	private bool isHeadShot;
	private int playerEntityID;
	private int targetEntityID;
	private int eventType;

	public NetPackageProcessDamageXP Setup(string _heldItem, int _biomeID, bool _isHeadShot, int _playerEntityID, int _targetEntityID, int _eventType) {
		heldItem = _heldItem;
		biomeID = _biomeID;
		isHeadShot = _isHeadShot;
		playerEntityID = _playerEntityID;
		targetEntityID = _targetEntityID;
		eventType = _eventType;
		return this;
	}

	public override void read(PooledBinaryReader _reader) {

		heldItem = _reader.ReadString();
		biomeID = _reader.ReadInt32();
		isHeadShot = _reader.ReadBoolean();
		playerEntityID = _reader.ReadInt32();
		targetEntityID = _reader.ReadInt32();
		eventType = _reader.ReadInt32();

	}

	public override void write(PooledBinaryWriter _writer) {
		base.write(_writer);
		_writer.Write(heldItem);
		_writer.Write(biomeID);
		_writer.Write(isHeadShot);
		_writer.Write(playerEntityID);
		_writer.Write(targetEntityID);
		_writer.Write(eventType);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		// Only a remote world processes the event; a null or local world drops the package.
		if (_world != null && _world.IsRemote()) {
			RebirthUtilities.ProcessDamageXP(heldItem, biomeID, isHeadShot, playerEntityID, targetEntityID, eventType, false);
		}
	}

	public override int GetLength() {
		return 4 * 4;
	}
}
