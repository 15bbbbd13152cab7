// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Moves an entity toward a position: turning, stepping, jumping over what blocks it.</summary>
public class EntityMoveHelper
{
	public EntityAlive entity;
	public Vector3 moveToPos;
	public Vector3 JumpToPos;
	public float jumpYaw;
	public bool IsBlocked;

	public EntityMoveHelper(EntityAlive _entity)
	{
		entity = _entity;
	}

	/// <summary>Starts a jump toward the move position, facing it when bJumpToTarget.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StartJump(bool bJumpToTarget, float distance = 0f, float heightDiff = 0f)
	{
		JumpToPos = moveToPos;
		jumpYaw = bJumpToTarget ? Mathf.Atan2(JumpToPos.x - entity.position.x, JumpToPos.z - entity.position.z) * Mathf.Rad2Deg : entity.rotation.y;
		entity.Jumping = true;
		entity.SetJumpDistance(distance, heightDiff);
		IsBlocked = false;
	}
}
