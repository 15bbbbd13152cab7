/*
 * Clears one bag slot of a player. The packet carries a player entity id and a slot index as two
 * Int32 values, and ProcessPackage stores a clone of the empty stack in that slot.
 */
using UnityEngine;

public class NetPackageClearBagSlot : NetPackage {

	private int playerID;

	private int slot;

	public NetPackageClearBagSlot Setup(int playerID, int slot) {
		this.playerID = playerID;
		this.slot = slot;
		return this;
	}

	public override void read(PooledBinaryReader _br) {
		this.playerID = _br.ReadInt32();
		this.slot = _br.ReadInt32();
	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(this.playerID);
		_bw.Write(this.slot);
	}

	public override int GetLength() {
		return 4;
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		Log.Out("NetPackageClearBagSlot-ProcessPackage START");
		if (_world == null) {
			Log.Out("NetPackageClearBagSlot-ProcessPackage 1");
			return;
		}

		EntityPlayer player = GameManager.Instance.World.GetEntity(playerID) as EntityPlayer;
		if (player != null) {
			Log.Out("NetPackageClearBagSlot-ProcessPackage 2");
			ItemStack[] bagSlots = player.bag.GetSlots();
			// A null slot array or an index outside 0 to Length-1 ends processing without a
			// change; for example, slot 10 on a 10-slot bag is ignored.
			if (bagSlots == null || slot < 0 || slot >= bagSlots.Length) {
				return;
			}
			// Stores a clone of ItemStack.Empty rather than the shared instance itself.
			player.bag.SetSlot(slot, ItemStack.Empty.Clone(), true);
		}
	}
}
