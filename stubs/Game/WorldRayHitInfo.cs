// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>What a ray cast into the world hit: the point and block (hit), and the transform of the model hit, if any.</summary>
public class WorldRayHitInfo
{
	public bool bHitValid;
	public string tag;
	public Transform transform;
	public HitInfoDetails hit;
}

public struct HitInfoDetails
{
	public Vector3 pos;
	public Vector3i blockPos;
}
