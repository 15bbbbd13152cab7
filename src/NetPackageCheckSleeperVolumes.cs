/*
 * Runs when a player's check request arrives. It refreshes the player's purge kill counters from
 * RebirthManager and turns newly redeemed kills into pending supply drops. It then starts a
 * sleeper-volume scan for the prefab the player stands in, or, when there is no prefab, tells that
 * player's client to update its scenario display. The packet carries the player id and a max
 * sleeper volume count as two Int32 values, in the same order for read and write.
 */
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public class NetPackageCheckSleeperVolumes : NetPackage {

	public NetPackageCheckSleeperVolumes Setup(int _entityPlayerID, int _maxSleeperVolumeCount) {
		entityPlayerID = _entityPlayerID;
		maxSleeperVolumeCount = _maxSleeperVolumeCount;
		return this;
	}

	public override void read(PooledBinaryReader _reader) {
		entityPlayerID = _reader.ReadInt32();
		maxSleeperVolumeCount = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer) {
		base.write(_writer);
		_writer.Write(entityPlayerID);
		_writer.Write(maxSleeperVolumeCount);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks) {
		EntityPlayer entityPlayerLocal = _world.GetEntity(entityPlayerID) as EntityPlayer;
		if (entityPlayerLocal != null) {
			int currKills = RebirthManager.GetTotalKills(entityPlayerLocal.entityId);
			entityPlayerLocal.Buffs.SetCustomVar("$totalPurgeKills", (float)currKills);

			int newKillsToAdd = RebirthManager.AutoRedeemKills(entityPlayerLocal.entityId);

			if (newKillsToAdd > 0) {
				entityPlayerLocal.Buffs.SetCustomVar("$purgeKills", entityPlayerLocal.Buffs.GetCustomVar("$purgeKills") + (float)newKillsToAdd);
				int numAirDrops = 0;
				// The kill threshold per drop is purgeAirDropNumKills minus 10 per $ModPurge
				// level, plus purgeAirDropNumKillsIncrement times the current $purgeKillsIncrement
				// step. For example, base 100, ModPurge 2, increment 20 and step 1 give 80 + 20 =
				// 100 kills.
				int purgeAirDropNumKillsWithOffset = RebirthVariables.purgeAirDropNumKills - (int)entityPlayerLocal.Buffs.GetCustomVar("$ModPurge") * 10;
				// Each pass earns one drop, subtracts that pass's threshold from $purgeKills and
				// may raise the step. A large batch of kills can therefore yield several drops,
				// each against a higher threshold, and leftover kills carry over to later checks.
				while (entityPlayerLocal.Buffs.GetCustomVar("$purgeKills") >= purgeAirDropNumKillsWithOffset + (RebirthVariables.purgeAirDropNumKillsIncrement * (int)entityPlayerLocal.Buffs.GetCustomVar("$purgeKillsIncrement"))) {
					int numKillsBeingReset = purgeAirDropNumKillsWithOffset + (RebirthVariables.purgeAirDropNumKillsIncrement * (int)entityPlayerLocal.Buffs.GetCustomVar("$purgeKillsIncrement"));
					numAirDrops++;
					float purgeKillsIncrementIndex = entityPlayerLocal.Buffs.GetCustomVar("$purgeKillsIncrement");

					entityPlayerLocal.Buffs.SetCustomVar("$purgeKills", entityPlayerLocal.Buffs.GetCustomVar("$purgeKills") - (float)numKillsBeingReset);
					// The step stops growing once increment times step reaches
					// purgeAirDropNumKillsMax, which caps the threshold; with increment 20 and max
					// 100, the step stops at 5.
					if (RebirthVariables.purgeAirDropNumKillsIncrement * purgeKillsIncrementIndex < RebirthVariables.purgeAirDropNumKillsMax) {
						entityPlayerLocal.Buffs.SetCustomVar("$purgeKillsIncrement", purgeKillsIncrementIndex + 1f);
					}
				}
				if (numAirDrops > 0) {
					// Drops earned in this check are added to any pending drops that are still
					// unspawned.
					entityPlayerLocal.Buffs.SetCustomVar("$numSupplyDrops", entityPlayerLocal.Buffs.GetCustomVar("$numSupplyDrops") + (float)numAirDrops);
				}
			}

			PrefabInstance prefab = RebirthUtilities.GetPrefabAtPosition(entityPlayerLocal.position);

			if (prefab != null) {
				// No new scan is started while RebirthVariables.checkSleeperVolumes is true.
				if (!RebirthVariables.checkSleeperVolumes) {
					GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(prefab, entityPlayerLocal, maxSleeperVolumeCount, true));
				}
			}
			else {
				// When the player is outside any prefab, scenario display setup 1 with false is
				// sent to the requesting player's id.
				SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageSetScenarioDisplay>().Setup(1, false), _onlyClientsAttachedToAnEntity: false, entityPlayerID, -1, -1, null, 192);
			}
		}
	}

	public override int GetLength() {
		return 4;
	}

	private int entityPlayerID;
	private int maxSleeperVolumeCount;
}
