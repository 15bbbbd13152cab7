// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>What a ray cast into the world hit: the point and block (hit), the cell in front of it (lastBlockPos), and the transform of the model hit, if any.</summary>
public class WorldRayHitInfo
{
	public bool bHitValid;
	public string tag;
	public Transform transform;
	public Collider hitCollider;
	public HitInfoDetails hit;
	/// <summary>The block hit first (the same as hit for a block).</summary>
	public HitInfoDetails fmcHit;
	public Vector3i lastBlockPos;

	public void Clear()
	{
		bHitValid = false;
		tag = null;
		transform = null;
		hitCollider = null;
		hit = default(HitInfoDetails);
		hit.voxelData = new List<Vector3i>();
		fmcHit = default(HitInfoDetails);
		lastBlockPos = Vector3i.zero;
	}

	public void CopyFrom(WorldRayHitInfo _other)
	{
		bHitValid = _other.bHitValid;
		tag = _other.tag;
		transform = _other.transform;
		hitCollider = _other.hitCollider;
		hit = _other.hit;
		fmcHit = _other.fmcHit;
		lastBlockPos = _other.lastBlockPos;
	}

	public WorldRayHitInfo Clone()
	{
		var clone = new WorldRayHitInfo();
		clone.CopyFrom(this);
		return clone;
	}
}

public struct HitInfoDetails
{
	public Vector3 pos;
	public Vector3i blockPos;
	public BlockValue blockValue;
	public BlockFace blockFace;
	public float distanceSq;
	public int clrIdx;
	/// <summary>The voxels the hit touched.</summary>
	public List<Vector3i> voxelData;
}
