/*
 * Despawns one entity by id. The Int32 id is looked up in the world and, if found, the entity is
 * handed to RebirthUtilities.DespawnEntity.
 */
using UnityEngine;

public class NetPackageDespawnEntityRebirth : NetPackage {

	private int entityToUpdate;

	public NetPackageDespawnEntityRebirth Setup(int _entityToUpdate) {
		entityToUpdate = _entityToUpdate;
		return this;
	}

	public override void read(PooledBinaryReader _br) {
		entityToUpdate = _br.ReadInt32();
	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(entityToUpdate);
	}

	public override int GetLength() {
		return 4;
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}
		
		// A missing id yields null, which the cast passes through and the check below skips.
		EntityAlive foundEntity = (EntityAlive)_world.GetEntity(entityToUpdate);

		if (foundEntity != null) {
			RebirthUtilities.DespawnEntity(foundEntity);
		}
	}
}
