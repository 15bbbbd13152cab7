/*
 * Copies the sun and block light levels at a block position into the BlockPlantGrowingRebirth
 * found there. The packet carries the position and a cluster index as four Int32 values, position
 * first, in the same order for read and write.
 */
using UnityEngine;

public class NetPackageGetLightLevelsRebirth : NetPackage {

	private int clrIdx = 0;

	private Vector3i blockPos;

	public NetPackageGetLightLevelsRebirth Setup(int _clrIdx, Vector3i _blockPos) {
		clrIdx = _clrIdx;
		blockPos = _blockPos;
		return this;
	}

	public override void read(PooledBinaryReader _br) {
		blockPos = new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
		clrIdx = _br.ReadInt32();
	}

	public override void write(PooledBinaryWriter _bw) {
		base.write(_bw);
		_bw.Write(blockPos.x);
		_bw.Write(blockPos.y);
		_bw.Write(blockPos.z);
		_bw.Write(clrIdx);
	}

	public override int GetLength() {
		return 4 * 4;
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		if (_world == null) {
			return;
		}

		// The server ignores this packet; only a non-server side reads the light from its own
		// chunk cluster.
		if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer == false) {
			BlockValue block1 = GameManager.Instance.World.GetBlock(clrIdx, blockPos);
			ChunkCluster chunkData = _world.ChunkClusters[clrIdx];

			if (chunkData != null) {
				byte light = chunkData.GetLight(blockPos, Chunk.LIGHT_TYPE.SUN);
				byte light2 = chunkData.GetLight(blockPos, Chunk.LIGHT_TYPE.BLOCK);
				BlockPlantGrowingRebirth plantGrowable = block1.Block as BlockPlantGrowingRebirth;
				// A block at the position that is not a BlockPlantGrowingRebirth is left alone.
				if (plantGrowable != null) {
					// The values are written to the Block object that block1.Block returns.
					plantGrowable.sunLight = light;
					plantGrowable.blockLight = light2;
				}
			}
		}
	}
}
