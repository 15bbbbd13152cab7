/*
 * Harmony prefix on PrefabData.LoadPrefabData that makes any prefab
 * RebirthUtilities.IsPrefabIgnored matches load as null. All other prefabs load normally.
 */
using HarmonyLib;
using Platform;
using UnityEngine;

namespace Harmony.PrefabDataPatches
{
	[HarmonyPatch(typeof(PrefabData))]
	[HarmonyPatch("LoadPrefabData")]
	public class LoadPrefabDataPatch
	{
		public static bool Prefix(PrefabData __instance, ref PrefabData __result, PathAbstractions.AbstractedLocation _location)
		{
			if (RebirthUtilities.IsPrefabIgnored(_location.FullPathNoExtension)) 
			{ __result = null; return false; }

			return true;
		}
	}
}
