/*
 * Handles a request about one player's pending purge supply drops. When the player's
 * "$numSupplyDrops" buff variable is positive, it tries to spawn one air drop through the AI
 * director. On success it records the player's position, lowers the pending count, raises the
 * lifetime total and sends the player a toolbelt message with a sound. The packet carries only the
 * player entity id, as one Int32 after the base header.
 */
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public class NetPackageCheckPurgeSupplyDrops : NetPackage {

	public NetPackageCheckPurgeSupplyDrops Setup(int _entityPlayerID) {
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
			float numSupplyDrops = entityPlayerLocal.Buffs.GetCustomVar("$numSupplyDrops");
			if (numSupplyDrops > 0f) {
				// The global flag is lowered just for the SpawnAirDrop call and raised again right
				// after, whether or not a drop spawned.
				RebirthVariables.skipSupplyDrops = false;

				bool spawnedDrop = GameManager.Instance.World.aiDirector.GetComponent<AIDirectorAirDropComponent>().SpawnAirDrop();

				RebirthVariables.skipSupplyDrops = true;
				if (spawnedDrop) {
					RebirthVariables.playerAirDrops.Add(new Vector3(entityPlayerLocal.position.x, entityPlayerLocal.position.y, entityPlayerLocal.position.z));

					// One pending drop is used per successful spawn, and the clamp keeps the
					// stored count from going below zero; for example, a stored 3 becomes 2.
					numSupplyDrops = numSupplyDrops - 1;
					if (numSupplyDrops < 0f) {
						numSupplyDrops = 0f;
					}

					float numTotalSupplyDrops = entityPlayerLocal.Buffs.GetCustomVar("$numTotalSupplyDrops", 0f);
					// A total of zero means this is the player's first purge drop, so the one-time
					// info is sent. It goes into the bag as an item when EnnemiesAround with 50,
					// 50 reports any enemy, and otherwise through the info game event. In either
					// case the info variable is set to 1.
					if (numTotalSupplyDrops == 0f) {
						int numEnemies = RebirthUtilities.EnnemiesAround(entityPlayerLocal, 50, 50);
						if (numEnemies > 0) {
							RebirthUtilities.addToPlayerBag(ItemClass.GetItem("ZalroDexInfo_Purge3SuppliesUpdate", false), entityPlayerLocal, 1, "", 1, false);
						} else {
							GameEventManager.Current.HandleAction("info_purge_suppliesupdate", entityPlayerLocal, entityPlayerLocal, false, "");
						}
						entityPlayerLocal.Buffs.SetCustomVar("ZalroDexInfo_Purge3SuppliesUpdate", 1f);
					}

					numTotalSupplyDrops++;
					entityPlayerLocal.Buffs.SetCustomVar("$numTotalSupplyDrops", numTotalSupplyDrops);

					entityPlayerLocal.Buffs.SetCustomVar("$numSupplyDrops", numSupplyDrops);
					string messageSub = "[936fbf]PURGE[-] OBJECTIVE REACHED. ADDITIONAL [bfbc7a]SUPPLIES[-] ARE ON THE WAY";
					string toolTipSound = "purge_airdrop";
					// The message is addressed to the player's own entity id.
					SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageShowToolbetlMessage>().Setup(messageSub, entityPlayerLocal.entityId, toolTipSound), _onlyClientsAttachedToAnEntity: false, entityPlayerLocal.entityId, -1, -1, null, 192);
				}
			}
		}
	}

	public override int GetLength() {
		return 2;
	}

	private int entityPlayerID;
}
