/*
 * Sends the requesting player a nav icon for every cleared and every discovered purge prefab held
 * in RebirthManager. Each icon sits at the prefab's horizontal center at its base height, and one
 * NetPackageRegisterPrefabNavIcon is sent per prefab to the player's id.
 */
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public class NetPackageGetPurgePrefabs : NetPackage {

	public NetPackageGetPurgePrefabs Setup(int _entityPlayerID) {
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
		// Empty lists send nothing.
		foreach (RebirthManager.PrefabInfo prefabInfo in RebirthManager.ClearedPrefabs) {
			// The center is Position plus half of Size on x and z, with y unchanged; for example,
			// position (100, 40, 200) and size (30, 10, 20) give (115, 40, 210).
			Vector3 targetPosition = new Vector3(prefabInfo.Position.x + prefabInfo.Size.x / 2f, prefabInfo.Position.y, prefabInfo.Position.z + prefabInfo.Size.z / 2f);
			SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageRegisterPrefabNavIcon>().Setup("purge_waypoint", targetPosition.x, targetPosition.y, targetPosition.z, "", ""), _onlyClientsAttachedToAnEntity: false, entityPlayerID, -1, -1, null, 192);
		}
		foreach (RebirthManager.PrefabInfo prefabInfo in RebirthManager.DiscoveredPrefabs) {
			Vector3 targetPosition = new Vector3(prefabInfo.Position.x + prefabInfo.Size.x / 2f, prefabInfo.Position.y, prefabInfo.Position.z + prefabInfo.Size.z / 2f);
			// Discovered prefabs get an icon name ending in their Difficulty, such as
			// discovered_waypoint_3, while every cleared prefab uses purge_waypoint.
			SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageRegisterPrefabNavIcon>().Setup("discovered_waypoint_" + prefabInfo.Difficulty, targetPosition.x, targetPosition.y, targetPosition.z, "", ""), _onlyClientsAttachedToAnEntity: false, entityPlayerID, -1, -1, null, 192);
		}
	}

	public override int GetLength() {
		return 2;
	}

	private int entityPlayerID;
}
