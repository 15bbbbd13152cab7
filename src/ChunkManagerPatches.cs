/*
 * Replaces the chunk manager's choice of the next chunk to provide. It picks the first known chunk
 * position in cluster 0 that the world cache does not yet hold; failing that, it takes the newest
 * pending chunk request; failing that, it returns long.MaxValue.
 */
using HarmonyLib;
using System.Collections.Generic;

[HarmonyPatch(typeof(ChunkManager), "GetNextChunkToProvide")]
public class ChunkManagerPatches 
{
	/// <summary>
	/// The prefix returns false on every path, so the game's own method never runs and __result is
	/// the only answer.
	/// </summary>
	[HarmonyPrefix]
	public static bool Prefix(ChunkManager __instance, ref long __result)
	{
		int num = 0;
		// Positions are copied under the manager's lock so the scan below can run without holding
		// it.
		lock (__instance.lockObject)
		{
			__instance.m_AllChunkPositions.list.CopyTo(__instance.allChunkPositionsCopy);
			num = __instance.m_AllChunkPositions.list.Count;
		}
		ChunkCluster chunkCache = __instance.m_World.ChunkCache;
		if (chunkCache == null)
		{
			Log.Error("ChunkManager::GetNextChunkToProvide - chunkCache == null here - why?? - Stacktrace: " + System.Environment.StackTrace);
			__result = long.MaxValue;
			return false;
		}
		int num2 = 0;
		while (chunkCache != null && num2 < num)
		{
			long num3 = __instance.allChunkPositionsCopy[num2];
			if (
				WorldChunkCache.extractClrIdx(num3) == 0
				&&
				!chunkCache.ContainsChunkSync(num3)
			)
			{
				__result = num3;
				return false;
			}
			num2++;
		}
		if (chunkCache != null && chunkCache.ChunkProvider != null && chunkCache.ChunkProvider.GetRequestedChunks() != null)
		{
			HashSetList<long> requestedChunks = chunkCache.ChunkProvider.GetRequestedChunks();
			lock (requestedChunks.list)
			{
				if (requestedChunks.list.Count > 0)
				{
					// Takes the last request in the list and removes it, so requests are served
					// newest first.
					long num4 = chunkCache.ChunkProvider.GetRequestedChunks().list[requestedChunks.list.Count - 1];
					requestedChunks.Remove(num4);
					__result = num4;
					return false;
				}
			}
		}
		__result = long.MaxValue;
		return false;
	}
}
