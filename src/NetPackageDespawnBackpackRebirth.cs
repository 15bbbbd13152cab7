/*
 * Empties the loot container of one entity, given by its Int32 id. Every non-empty slot is
 * overwritten through UpdateSlot with a clone of the empty stack, and empty slots are left
 * untouched.
 */
using UnityEngine;

public class NetPackageDespawnBackpackRebirth : NetPackage {

	private int entityToUpdate;

	public NetPackageDespawnBackpackRebirth Setup(int _entityToUpdate) {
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
		Entity entity = _world.GetEntity(entityToUpdate);
		if (entity != null) {
			ItemStack[] items = entity.lootContainer.items;
			for (int i = 0; i < items.Length; i++) {
				// Skipping empty slots avoids an UpdateSlot call for any slot that would not
				// change.
				if (!items[i].IsEmpty()) {
					entity.lootContainer.UpdateSlot(i, ItemStack.Empty.Clone());
				}
			}
		}
	}
}
