// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>
/// Rays through the world's blocks and entities. The ray is walked in steps of a tenth of a block:
/// the first block that is not air, or the first entity (with a model) whose body (a column 0.4
/// wide and 1.8 high on its position) the ray enters, is the hit. The casting local player is not hit.
/// </summary>
public static class Voxel
{
	public static WorldRayHitInfo voxelRayHitInfo = new WorldRayHitInfo();

	public static bool Raycast(World _world, Ray _ray, float _distance, int _hitMask, int _layerMask, float _radius) => Cast(_world, _ray, _distance, true);

	public static bool RaycastOnVoxels(World _world, Ray _ray, float _distance, int _hitMask, int _layerMask, float _radius) => Cast(_world, _ray, _distance, false);

	static bool Cast(World _world, Ray _ray, float _distance, bool _entities)
	{
		voxelRayHitInfo.Clear();
		Vector3 direction = _ray.direction.normalized;
		Vector3i lastBlockPos = World.worldToBlockPos(_ray.origin);
		EntityPlayerLocal caster = _world.GetPrimaryPlayer();
		for (float d = 0f; d <= _distance; d += 0.1f)
		{
			Vector3 point = _ray.origin + direction * d;
			if (_entities)
			{
				foreach (Entity entity in _world.Entities.list)
				{
					Vector3 offset = point - entity.position;
					if (entity != caster && entity.transform != null && offset.y >= 0f && offset.y <= 1.8f && offset.x * offset.x + offset.z * offset.z <= 0.16f)
					{
						return Hit("E_BP_Body", entity.transform, point, d, World.worldToBlockPos(point), lastBlockPos, BlockValue.Air);
					}
				}
			}
			Vector3i blockPos = World.worldToBlockPos(point);
			BlockValue block = _world.GetBlock(blockPos);
			if (!block.isair)
			{
				return Hit("B_Mesh", null, point, d, blockPos, lastBlockPos, block);
			}
			lastBlockPos = blockPos;
		}
		return false;
	}

	static bool Hit(string _tag, Transform _transform, Vector3 _point, float _distance, Vector3i _blockPos, Vector3i _lastBlockPos, BlockValue _blockValue)
	{
		voxelRayHitInfo.bHitValid = true;
		voxelRayHitInfo.tag = _tag;
		voxelRayHitInfo.transform = _transform;
		voxelRayHitInfo.lastBlockPos = _lastBlockPos;
		voxelRayHitInfo.hit.pos = _point;
		voxelRayHitInfo.hit.distanceSq = _distance * _distance;
		voxelRayHitInfo.hit.blockPos = _blockPos;
		voxelRayHitInfo.hit.blockValue = _blockValue;
		voxelRayHitInfo.fmcHit = voxelRayHitInfo.hit;
		return true;
	}

	/// <summary>
	/// Steps from the voxel along the direction into the next voxel: gives that voxel, the point
	/// where the line from _origin enters it, and the face of it entered.
	/// </summary>
	public static Vector3i OneVoxelStep(Vector3i _voxelPos, Vector3 _origin, Vector3 _direction, out Vector3 hitPos, out BlockFace blockFace)
	{
		float Exit(float origin, float dir, int voxel) => dir > 0f ? (voxel + 1 - origin) / dir : dir < 0f ? (voxel - origin) / dir : float.MaxValue;
		float tx = Exit(_origin.x, _direction.x, _voxelPos.x), ty = Exit(_origin.y, _direction.y, _voxelPos.y), tz = Exit(_origin.z, _direction.z, _voxelPos.z);
		float t = Mathf.Min(tx, Mathf.Min(ty, tz));
		hitPos = _origin + _direction * t;
		if (t == tx)
		{
			_voxelPos.x += _direction.x > 0f ? 1 : -1;
			blockFace = _direction.x > 0f ? BlockFace.West : BlockFace.East;
		}
		else if (t == ty)
		{
			_voxelPos.y += _direction.y > 0f ? 1 : -1;
			blockFace = _direction.y > 0f ? BlockFace.Bottom : BlockFace.Top;
		}
		else
		{
			_voxelPos.z += _direction.z > 0f ? 1 : -1;
			blockFace = _direction.z > 0f ? BlockFace.South : BlockFace.North;
		}
		return _voxelPos;
	}
}
