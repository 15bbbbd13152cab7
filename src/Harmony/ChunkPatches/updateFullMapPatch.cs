/*
 * Replaces the chunk's map colouring. For each of the 16 by 16 columns it finds the top visible
 * block, picks a colour, and packs it into the 256-entry mapColors. It then clears the dirty flag
 * and raises CalcChunkColorsDone; returning false skips the original.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace Harmony.ChunkPatches
{
	[HarmonyPatch(typeof(Chunk))]
	[HarmonyPatch("updateFullMap")]
	public class updateFullMapPatch
	{
		public static bool Prefix(Chunk __instance, ref ushort[] ___mapColors, byte[] ___m_HeightMap, ChunkBlockLayer[] ___m_BlockLayers, ref Boolean ___bMapDirty, byte[] ___m_NormalX, byte[] ___m_NormalY, byte[] ___m_NormalZ)
		{
            // used for mapping features
			if(___mapColors == null)
			{
				___mapColors = new ushort[256];
			}
			for(int j = 0; j < 16; j++)
			{
				for(int k = 0; k < 16; k++)
				{
					// With j = 3 and k = 2 the index is 3 + 32 = 35. A layer holds four heights,
					// so height 37 reads layer 9.
					int num = j + k * 16;
					int num2 = ___m_HeightMap[num];
					int num3 = num2 >> 2;
					// The layer index is recomputed as the loop walks down, so the lookup reads
					// from the layer of the current height.
					BlockValue blockValue = (___m_BlockLayers[num3] != null) ? ___m_BlockLayers[num3].GetAt(j, num2, k) : BlockValue.Air;
					WaterValue water = __instance.GetWater(j, num2, k);
					// Descends past air and terrain decoration and stops at a solid block, at
					// water with mass, or at height 0.
					while(num2 > 0 && (blockValue.isair || blockValue.Block.IsTerrainDecoration) && !water.HasMass())
					{
						num2--;
						num3 = num2 >> 2;
						blockValue = ((___m_BlockLayers[num3] != null) ? ___m_BlockLayers[num3].GetAt(j, num2, k) : BlockValue.Air);
						water = __instance.GetWater(j, num2, k);
					}
					Color color = BlockLiquidv2.Color;
					if(!water.HasMass())
					{
						float x = (float)((sbyte)___m_NormalX[num]) / 127f;
						float y = (float)((sbyte)___m_NormalY[num]) / 127f;
						float z = (float)((sbyte)___m_NormalZ[num]) / 127f;
						Vector3i vector3i = __instance.ToWorldPos(new Vector3i(j, num2, k));
						// IgnoreMapColor blocks get their world position and world height. Other
						// blocks get the surface normal, from signed bytes over 127, and the local
						// height.
						if(blockValue.Block.Properties.Values.ContainsKey("IgnoreMapColor"))
						{
							color = blockValue.Block.GetMapColor(blockValue, new Vector3((float)vector3i.x, (float)vector3i.y, (float)vector3i.z), vector3i.y);
						}
						else
						{
							color = blockValue.Block.GetMapColor(blockValue, new Vector3(x, y, z), num2);
						}
					}
					___mapColors[num] =  color.ToColor5();
				}
			}
			___bMapDirty = false;
			ModEvents.CalcChunkColorsDone.Invoke(__instance);

			return false;
		}
	}
}
