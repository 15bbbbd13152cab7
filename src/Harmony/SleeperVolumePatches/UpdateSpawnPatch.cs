/*
 * Before the original UpdateSpawn runs, publishes the prefab's difficulty tier and, under
 * ScenarioSkip, sets the hive spawn group from the biome at the prefab's position, skipping empty
 * biome names.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.SleeperVolumePatches
{
    // Token: 0x02000006 RID: 6
    [HarmonyPatch(typeof(SleeperVolume))]
	[HarmonyPatch("UpdateSpawn")]
	public class UpdateSpawnPatch
	{
		// Token: 0x0600004D RID: 77
		public static bool Prefix(SleeperVolume __instance, World _world, PrefabInstance ___prefabInstance)
		{
			if (___prefabInstance != null && ___prefabInstance.prefab != null) {
				RebirthVariables.prefabDifficulty = ___prefabInstance.prefab.DifficultyTier;
				if (RebirthUtilities.ScenarioSkip()) {
					string name = RebirthUtilities.GetBiomeName(___prefabInstance.boundingBoxPosition);
					if (name != "") {
						RebirthUtilities.SetHiveSpawnGroup(name);
					}
				}
			}
			return true;
		}
	}
}
