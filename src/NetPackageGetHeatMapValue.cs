/*
 * Reads the AI director's chunk heat data at a player's position and stores it on that player as
 * two buff variables, $ModHeatMapDetectionValue and $ModHeatMapDetectionCooldown. The packet
 * carries only the player entity id.
 */
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public class NetPackageGetHeatMapValue : NetPackage {

	public NetPackageGetHeatMapValue Setup(int _entityPlayerID) {
		entityPlayerID = _entityPlayerID;
		return this;
	}

	public override void read(PooledBinaryReader _reader) {
		entityPlayerID = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer) {
		base.write(_writer);
		_writer.Write(entityPlayerID);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		EntityPlayer entityPlayerLocal = _world.GetEntity(entityPlayerID) as EntityPlayer;
		if (entityPlayerLocal != null) {
			if (GameManager.Instance.World.aiDirector != null) {
				AIDirectorChunkEventComponent chunkEventComponent =
					GameManager.Instance.World.aiDirector.GetComponent<AIDirectorChunkEventComponent>();
				// The player's float position is passed to the Vector3i constructor to pick the
				// chunk to look up.
				AIDirectorChunkData chunkData =
					chunkEventComponent.GetChunkDataFromPosition(new Vector3i(entityPlayerLocal.position.x, entityPlayerLocal.position.y, entityPlayerLocal.position.z), false);

				// Both values start at 0, so a position with no chunk data writes zeros instead of
				// keeping the player's old values.
				float chunkActivityLevel = 0f;
				float chunkCooldownDelay = 0f;

				if (chunkData != null) {
					chunkActivityLevel = chunkData.ActivityLevel;

					// Only a positive cooldown is copied, so 12.5 stays 12.5 while 0 or -3 is
					// stored as 0.
					if (chunkData.cooldownDelay > 0d) {
						chunkCooldownDelay = (float)chunkData.cooldownDelay;
					}
				}

				entityPlayerLocal.Buffs.SetCustomVar("$ModHeatMapDetectionValue", chunkActivityLevel);
				entityPlayerLocal.Buffs.SetCustomVar("$ModHeatMapDetectionCooldown", chunkCooldownDelay);
			}
		}
		else {
			// An unknown id, or one that is not a player, only logs.
			Log.Out("NetPackageGetHeatMapValue-ProcessPackage 6");
		}

	}

	public override int GetLength() {
		return 2;
	}

	private int entityPlayerID;
}
