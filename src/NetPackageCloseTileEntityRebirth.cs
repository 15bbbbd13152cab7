/*
 * Sends a block position as three Int32 coordinates. On the server, ProcessPackage rebuilds the
 * Vector3i and passes it to RebirthUtilities.removeTileEntityAccess; on a client it does nothing.
 */
using UnityEngine;

public class NetPackageCloseTileEntityRebirth : NetPackage {

	/// <summary>
	/// The coordinates stay at -1 until Setup or read fills them.
	/// </summary>
	private int posX = -1;

	private int posY = -1;

	private int posZ = -1;

	public NetPackageCloseTileEntityRebirth Setup(int _posX, int _posY, int _posZ) {
		posX = _posX;
		posY = _posY;
		posZ = _posZ;
		return this;
	}

	public override void read(PooledBinaryReader _br) {
		posX = _br.ReadInt32();
		posY = _br.ReadInt32();
		posZ = _br.ReadInt32();
	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(posX);
		_bw.Write(posY);
		_bw.Write(posZ);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}
		Vector3i blockPos = default(Vector3i);
		blockPos.x = posX;
		blockPos.y = posY;
		blockPos.z = posZ;
		if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer) {
			RebirthUtilities.removeTileEntityAccess(blockPos);
		}
	}

	public override int GetLength() {
		return 4;
	}
}
