/*
 * Relays detonator priming for one EntityZombieCopRebirth. Setup stores only the entity's id, and
 * on receipt the id is resolved back to that type and PrimeDetonator is called on it.
 */
using UnityEngine;

public class NetPackageEntityPrimeDetonatorRebirth : NetPackage {

	public NetPackageEntityPrimeDetonatorRebirth Setup(EntityZombieCopRebirth entity) {
		id = entity.entityId;
		return this;
	}

	public override void read(PooledBinaryReader _br) {
		id = _br.ReadInt32();
	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(id);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}

		EntityZombieCopRebirth entityZombieCopRebirth = _world.GetEntity(id) as EntityZombieCopRebirth;
		// An id that is gone, or that belongs to another entity type, is logged with the class
		// name and the packet is dropped.
		if (entityZombieCopRebirth == null) {
			Log.Out("Discarding " + GetType().Name);
			return;
		}

		entityZombieCopRebirth.PrimeDetonator();
	}

	public override int GetLength() {
		return 20;
	}

	private int id;
}
