/*
 * Fires MinEventTypes.onOtherLootOpen on one entity, given by its Int32 id, after finding it in
 * the receiving world.
 */
using UnityEngine;

public class NetPackageEntityLootContainerOpenRebirth : NetPackage {
	/// <summary>
	/// Protected, so subclasses can read the id that Setup or read stores.
	/// </summary>
	protected int entityId;

	public NetPackageEntityLootContainerOpenRebirth Setup(int _entityId) {
		entityId = _entityId;
		return this;
	}

	public override void read(PooledBinaryReader _reader) {
		entityId = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer) {
		base.write(_writer);
		_writer.Write(entityId);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}
		
		EntityAlive foundEntity = (EntityAlive)_world.GetEntity(entityId);

		if (foundEntity != null) {
			foundEntity.FireEvent(MinEventTypes.onOtherLootOpen);
		}
	}

	public override int GetLength() {
		return 4;
	}
}
