/*
 * Replaces SleeperVolume.UpdatePlayerTouched and always returns false, so the original never runs.
 * On a player's touch it resets the volume if its respawn time has passed and scales the spawn
 * count by quest and prefab difficulty. It then fills the list of usable spawn points and records
 * an adjusted game stage in RebirthVariables.gameStage. After setting the hive spawn group where
 * the scenario applies, it runs the volume's minScript with the spawn multiplier. In the purge
 * scenario volumes are not reset, and a touch may start a coroutine that activates every sleeper
 * volume of the prefab.
 */
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;

namespace Harmony.SleeperVolumePatches
{
	// Token: 0x0200000E RID: 14
	[HarmonyPatch(typeof(SleeperVolume))]
	[HarmonyPatch("UpdatePlayerTouched")]
	public class UpdatePlayerTouchedPatch
	{
		// Token: 0x06000065 RID: 101
		public static bool Prefix(SleeperVolume __instance, World _world, EntityPlayer _playerTouched, int ___gameStage)
		{
			bool result;
			// A volume that is already spawned, or one that was cleared and whose respawn time has
			// not yet come, returns without changes.
			if (__instance.isSpawned || (_world.worldTime < __instance.respawnTime && __instance.wasCleared))
			{
				result = false;
			}
			else
			{
				if (_world.worldTime >= __instance.respawnTime)
				{
					if (RebirthVariables.customScenario != "purge")
					{
						__instance.Reset();
					}
				}
				__instance.isSpawning = true;
				__instance.isSpawned = true;
				bool flag = false;
				float num = 1f;
				if (__instance.prefabInstance != null)
				{
					if (__instance.prefabInstance.LastRefreshType.Test_AnySet(QuestEventManager.infestedTag))
					{
						flag = true;
					}
					float num2 = (__instance.prefabInstance.LastQuestClass == null) ? 1f : __instance.prefabInstance.LastQuestClass.SpawnMultiplier;
					byte difficultyTier = __instance.prefabInstance.prefab.DifficultyTier;
					// The multiplier is the quest's SpawnMultiplier (1 with no quest) times the
					// tier scale, and tiers past the end of the table use its last entry. For
					// example, 1.5 times a scale of 2 turns a minimum count of 5 into 15. A bandit
					// refresh overrides the multiplier with 0.2.
					num = num2 * ((difficultyTier < SleeperVolume.difficultyTierScale.Length) ? SleeperVolume.difficultyTierScale[(int)difficultyTier] : SleeperVolume.difficultyTierScale[SleeperVolume.difficultyTierScale.Length - 1]);
					if (__instance.prefabInstance.LastRefreshType.Test_AnySet(QuestEventManager.banditTag))
					{
						num = 0.2f;
					}
					// Activation starts only when no activation is flagged as running and the
					// player is neither attached to an entity nor in fly mode.
					if (RebirthVariables.customScenario == "purge" && !RebirthVariables.activatingSleeperVolumes && _playerTouched.AttachedToEntity == null && !_playerTouched.IsFlyMode.Value)
					{
						GameManager.Instance.StartCoroutine(RebirthUtilities.activateSleeperVolumes(__instance.prefabInstance.sleeperVolumes, _playerTouched, __instance.prefabInstance.prefab.PrefabName, new Vector3((float)__instance.prefabInstance.boundingBoxPosition.x, (float)__instance.prefabInstance.boundingBoxPosition.y, (float)__instance.prefabInstance.boundingBoxPosition.z), __instance.prefabInstance.prefab.DifficultyTier));
					}
				}
				if (__instance.spawnPointList.Count > 0)
				{
					if (__instance.respawnMap.Count > 0)
					{
						__instance.respawnList = new List<int>(__instance.respawnMap.Count);
						foreach (KeyValuePair<int, SleeperVolume.RespawnData> keyValuePair in __instance.respawnMap)
						{
							__instance.respawnList.Add(keyValuePair.Key);
						}
					}
					int num3 = 0;
					__instance.gameStage = Mathf.Max(0, __instance.GetGameStageAround(_playerTouched) + num3);
					__instance.spawnsAvailable = new List<int>(__instance.spawnPointList.Count);
					for (int i = 0; i < __instance.spawnPointList.Count; i++)
					{
						// Infested spawn points are usable only when the last refresh carried the
						// infested tag.
						if (flag || __instance.spawnPointList[i].GetBlock().spawnMode != BlockSleeper.eMode.Infested)
						{
							__instance.spawnsAvailable.Add(i);
						}
					}
					if (__instance.groupCountList != null)
					{
						__instance.groupCountList.Clear();
					}
					// Negative counts fall back to 5 and 6 before the multiplier is applied.
					if (__instance.spawnCountMin < 0 || __instance.spawnCountMax < 0)
					{
						__instance.spawnCountMin = 5;
						__instance.spawnCountMax = 6;
					}
					__instance.AddSpawnCount(__instance.groupName, (float)__instance.spawnCountMin * num, (float)__instance.spawnCountMax * num);
					__instance.spawnDelay = 0;
				}
				string biomeName = RebirthUtilities.GetBiomeName(_playerTouched);
				if (__instance.prefabInstance != null)
				{
					int id = (int)__instance.prefabInstance.prefab.DifficultyTier;
					if (RebirthUtilities.ScenarioSkip())
					{
						RebirthUtilities.SetHiveSpawnGroup(biomeName);
					}
					int currentBiomeID = RebirthUtilities.GetCurrentBiomeID(biomeName);
					// The global stage is the player's own stage plus an adjustment from the
					// prefab tier and the current biome. With no prefab it is the player's stage
					// unchanged. The volume's gameStage above comes from GetGameStageAround
					// instead.
					int num4 = RebirthUtilities.AdjustGamestage(_playerTouched.gameStage, id, currentBiomeID);
					RebirthVariables.gameStage = _playerTouched.gameStage + num4;
				}
				else
				{
					RebirthVariables.gameStage = _playerTouched.gameStage;
					if (RebirthUtilities.ScenarioSkip())
					{
						RebirthUtilities.SetHiveSpawnGroup(biomeName);
					}
				}
				if (__instance.minScript == null)
				{
					result = false;
				}
				else
				{
					__instance.minScript.Run(__instance, _playerTouched, num);
					result = false;
				}
			}
			return result;
		}
	}
}
