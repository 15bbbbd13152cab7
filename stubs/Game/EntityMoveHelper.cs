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

	/// <summary>Ticks left before the move gives up; how fast it walks; the heading it walks (degrees).</summary>
	public int expiryTicks = 200;
	public float moveSpeed = 1f;
	public float moveToDir;
	/// <summary>The next point of the path after moveToPos, if any.</summary>
	public bool hasNextPos;
	public Vector3 nextMoveToPos;
	/// <summary>A detour target taken while blocked.</summary>
	public bool isTempMove;
	public Vector3 tempMoveToPos;
	public bool isClimb;
	public bool isDigging;
	public int digTicks;
	/// <summary>Ticks left to face focusPos.</summary>
	public int focusTicks;
	/// <summary>The capsule size, refreshed each tick.</summary>
	public float ccHeight;
	public float ccRadius;
	/// <summary>The progress checks: ticks since the last, the distance then, and the checks that failed.</summary>
	public int moveToTicks;
	public float moveToDistance;
	public int moveToFailCnt;
	/// <summary>How long it has been blocked, by what (a block: its height and distance; an entity: its distance), and how much harder it then hits blocks.</summary>
	public float BlockedTime;
	public EntityAlive BlockedEntity;
	public float blockedHeight;
	public float blockedDistSq = float.MaxValue;
	public float blockedEntityDistSq = float.MaxValue;
	public float DamageScale = 1f;
	public int obstacleCheckTickDelay;
	/// <summary>The block it ran into.</summary>
	public WorldRayHitInfo HitInfo;
	/// <summary>The angle (degrees) it steps aside by to pass an obstacle; 0: none.</summary>
	public float SideStepAngle;
	/// <summary>Where it cannot reach: above it, or by a jump to the side.</summary>
	public bool IsUnreachableAbove;
	public bool IsUnreachableSideJump;
	public Vector3 UnreachablePos;
	public float UnreachablePercent;
	public bool IsDestroyAreaTryUnreachable;
	public int swimStrokeDelayTicks;
	public int swimStrokes;
	public GameRandom random = new GameRandom(1);

	public void StopMove() => IsActive = false;

	public void ResetStuckCheck()
	{
		moveToTicks = 0;
		moveToFailCnt = 0;
	}

	public void ClearTempMove() => isTempMove = false;

	public void ClearBlocked()
	{
		IsBlocked = false;
		BlockedTime = 0f;
		BlockedEntity = null;
	}

	public void DigStart(int _ticks)
	{
		isDigging = true;
		digTicks = _ticks;
	}

	public void DigUpdate() => isDigging = --digTicks > 0;

	public void StartSwimStroke() => swimStrokes++;

	public void Push(EntityAlive _entity) => _entity.AddMotion(moveToDir, 0.05f);

	/// <summary>The block a step ahead (at the feet) along the heading blocks it: IsBlocked, with the block hit and how many blocks high the wall is.</summary>
	public void CheckWorldBlocked()
	{
		Vector3 ahead = entity.position + new Vector3(Mathf.Sin(moveToDir * Mathf.Deg2Rad), 0.1f, Mathf.Cos(moveToDir * Mathf.Deg2Rad));
		Vector3i blockPos = World.worldToBlockPos(ahead);
		BlockValue block = entity.world.GetBlock(blockPos);
		if (!block.Block.IsMovementBlocked(entity.world, blockPos, block, BlockFace.None))
		{
			return;
		}
		IsBlocked = true;
		HitInfo = new WorldRayHitInfo();
		HitInfo.hit.blockPos = blockPos;
		HitInfo.hit.blockValue = block;
		blockedDistSq = (ahead - entity.position).sqrMagnitude;
		blockedHeight = 0f;
		while (!entity.world.GetBlock(new Vector3i(blockPos.x, blockPos.y + (int)blockedHeight, blockPos.z)).isair)
		{
			blockedHeight++;
		}
	}

	public void CheckAreaBlocked() => CheckWorldBlocked();

	/// <summary>A solid block right over the head blocks a climb.</summary>
	public void CheckBlockedUp(Vector3 _pos)
	{
		IsBlocked = !entity.world.GetBlock(World.worldToBlockPos(_pos + new Vector3(0f, ccHeight + 0.1f, 0f))).isair;
	}

	/// <summary>The nearest other living entity within a block of it on the way to the target.</summary>
	public void CheckEntityBlocked(Vector3 _pos, Vector3 _moveToPos)
	{
		foreach (Entity other in entity.world.Entities.list)
		{
			float distSq = (other.position - _pos).sqrMagnitude;
			if (other != entity && other is EntityAlive alive && distSq < 1f && distSq < blockedEntityDistSq && Vector3.Dot(other.position - _pos, _moveToPos - _pos) > 0f)
			{
				BlockedEntity = alive;
				blockedEntityDistSq = distSq;
			}
		}
	}

	/// <summary>The turn (45 degrees left or right) to a free way past the obstacle; 0 when neither side is free.</summary>
	public float CalcObstacleSideStep()
	{
		foreach (float angle in new[] { -45f, 45f })
		{
			float dir = (moveToDir + angle) * Mathf.Deg2Rad;
			if (entity.world.GetBlock(World.worldToBlockPos(entity.position + new Vector3(Mathf.Sin(dir), 0.1f, Mathf.Cos(dir)))).isair)
			{
				return angle;
			}
		}
		return 0f;
	}

	/// <summary>Each tick of a move: steps toward moveToPos at moveSpeed until there or out of ticks.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateMoveHelper()
	{
		if (!IsActive || --expiryTicks <= 0 || (moveToPos - entity.position).sqrMagnitude <= 0.0004f)
		{
			StopMove();
			return;
		}
		moveToDir = Mathf.Atan2(moveToPos.x - entity.position.x, moveToPos.z - entity.position.z) * Mathf.Rad2Deg;
		entity.SetMoveForwardWithModifiers(moveSpeed, 1f);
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

	/// <summary>With no path to take and the way blocked, the move position is out of reach: above the
	/// entity when it lies a block or more higher, else by a jump to the side.</summary>
	public void CalcIfUnreachablePos()
	{
		bool unreachable = entity.navigator.noPathAndNotPlanningOne() && IsBlocked;
		IsUnreachableAbove = unreachable && moveToPos.y - entity.position.y >= 1f;
		IsUnreachableSideJump = unreachable && !IsUnreachableAbove;
		UnreachablePos = moveToPos;
	}
}
