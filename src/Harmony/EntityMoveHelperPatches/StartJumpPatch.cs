/*
 * Replaces the stock jump start. An entity already jumping, climbing or electrocuted is left
 * alone. Otherwise it aims at the move target, or at a visible attack target, then sets yaw and
 * jump distance and clears IsBlocked.
 */
namespace Harmony.EntityMoveHelperPatches
{
	using HarmonyLib;
	using UnityEngine;

	[HarmonyPatch(typeof(EntityMoveHelper))]
	[HarmonyPatch("StartJump")]
	public class StartJumpPatch
	{
		public static bool Prefix(EntityMoveHelper __instance, [HarmonyArgument("bJumpToTarget")] bool calcYaw, float distance = 0f, float heightDiff = 0f)
		{
			if (__instance.entity.Jumping || __instance.entity.Climbing || __instance.entity.Electrocuted)
			{
				return false;
			}
			__instance.JumpToPos = __instance.moveToPos;
			if (__instance.entity.GetAttackTarget() != null && __instance.entity.CanSee(__instance.entity.GetAttackTarget()))
			{
				__instance.JumpToPos = __instance.entity.GetAttackTarget().position;
			}
			// Atan2 of the x and z offsets, times 57.29578, gives the yaw in degrees.
			__instance.jumpYaw = ((calcYaw) ? (Mathf.Atan2(__instance.JumpToPos.x - __instance.entity.position.x, __instance.JumpToPos.z - __instance.entity.position.z) * 57.29578f) : __instance.entity.rotation.y);
			__instance.entity.Jumping = true;
			__instance.entity.SetJumpDistance(distance, heightDiff);
			__instance.IsBlocked = false;
			return false;
		}
	}
}
