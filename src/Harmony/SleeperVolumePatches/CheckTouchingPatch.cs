/*
 * Extends SleeperVolume.CheckTouching so that a player's EntityNPCRebirth companions can touch the
 * volume on the player's behalf. After the original check, each companion's position is tested
 * against the volume's box and against its trigger. Hits call the private TouchGroup and
 * CheckTrigger methods through reflection, and TouchGroup is always given the owning player rather
 * than the companion.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Harmony.SleeperVolumePatches
{
	// Token: 0x02000010 RID: 16
	[HarmonyPatch(typeof(SleeperVolume))]
	[HarmonyPatch("CheckTouching")]
	public class CheckTouchingPatch
	{
		// Token: 0x06000069 RID: 105
		public static void Postfix(SleeperVolume __instance, World _world, EntityPlayer _player, int ___flags, List<byte> ___TriggeredByIndices, Dictionary<int, CheckTouchingPatch.RespawnData> ___respawnMap, bool ___hasPassives, EntityPlayer ___playerTouchedToUpdate, SleeperVolume.ETriggerType ___triggerState, short ___groupId, PrefabInstance ___prefabInstance)
		{
			// A volume that has already been triggered and has no respawn entries gets no
			// companion checks.
			if (___TriggeredByIndices.Count > 0 && ___respawnMap.Count == 0)
			{
			}
			else
			{
				if (!_player.IsSpectator)
				{
					for (int i = 0; i < _player.Companions.Count; i++)
					{
						EntityNPCRebirth entityNPCRebirth = _player.Companions[i] as EntityNPCRebirth;
						if (entityNPCRebirth != null)
						{
							Vector3 position = entityNPCRebirth.position;
							// The test point is 0.8 above the companion's position. The box is
							// shrunk on x and z only, by 0.3 for volumes with passives and by 0.1
							// for attack or trigger volumes.
							position.y += 0.8f;
							// The low three bits of the volume's flags hold its trigger type.
							SleeperVolume.ETriggerType eTriggerType = (SleeperVolume.ETriggerType)(___flags & 7);
							if (___hasPassives)
							{
								if (position.x >= __instance.BoxMin.x - -0.3f && position.x < __instance.BoxMax.x + -0.3f && position.y >= __instance.BoxMin.y && position.y < __instance.BoxMax.y && position.z >= __instance.BoxMin.z - -0.3f && position.z < __instance.BoxMax.z + -0.3f && eTriggerType != SleeperVolume.ETriggerType.Passive)
								{
									TouchGroup.Invoke(__instance, new object[]
									{
										_world,
										_player,
										true
									});
								}
							}
							else if ((eTriggerType == SleeperVolume.ETriggerType.Attack || eTriggerType == SleeperVolume.ETriggerType.Trigger) && ___triggerState != eTriggerType && position.x >= __instance.BoxMin.x - -0.1f && position.x < __instance.BoxMax.x + -0.1f && position.y >= __instance.BoxMin.y && position.y < __instance.BoxMax.y && position.z >= __instance.BoxMin.z - -0.1f && position.z < __instance.BoxMax.z + -0.1f)
							{
								TouchGroup.Invoke(__instance, new object[]
								{
									_world,
									_player,
									true
								});
							}
							bool flag = (bool)CheckTrigger.Invoke(__instance, new object[]
							{
								_world,
								position
							});
							// A trigger hit calls TouchGroup with false only when no player touch
							// is already pending.
							if (___playerTouchedToUpdate == null & flag)
							{
								TouchGroup.Invoke(__instance, new object[]
								{
									_world,
									_player,
									false
								});
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Both methods are resolved once, when the class initialises. The argument types pick the
		/// overloads that take World, EntityPlayer and bool, and World and Vector3.
		/// </summary>
		public static MethodInfo TouchGroup = AccessTools.Method(typeof(SleeperVolume), "TouchGroup", new System.Type[]
		{
			typeof(World),
			typeof(EntityPlayer),
			typeof(bool)
		}, null);

		public static MethodInfo CheckTrigger = AccessTools.Method(typeof(SleeperVolume), "CheckTrigger", new System.Type[]
		{
			typeof(World),
			typeof(Vector3)
		}, null);
				// Token: 0x02000011 RID: 17
		public struct RespawnData
		{
			// Token: 0x04000002 RID: 2
			public string className;

			// Token: 0x04000003 RID: 3
			public int spawnPointIndex;
		}
	}
}
