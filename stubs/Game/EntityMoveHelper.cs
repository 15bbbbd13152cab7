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

	/// <summary>Where the entity looks while it stands (SetFocusPos).</summary>
	public Vector3 focusPos;
	/// <summary>True while the helper steers toward moveToPos.</summary>
	public bool IsActive;
	public bool isUnreachable;

	public void SetFocusPos(Vector3 _pos)
	{
		focusPos = _pos;
	}

	/// <summary>Steers straight toward the position, running or walking.</summary>
	public void SetMoveTo(Vector3 _pos, bool _canBreakBlocks)
	{
		moveToPos = _pos;
		IsActive = true;
	}

	public void Stop()
	{
		IsActive = false;
	}

	/// <summary>Marks the move position unreachable when the entity's path can't get there.</summary>
	public void CalcIfUnreachablePos()
	{
		isUnreachable = entity.navigator.noPathAndNotPlanningOne() && IsBlocked;
	}
}
