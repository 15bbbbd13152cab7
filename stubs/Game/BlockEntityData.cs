// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>The loaded model of a block: its transform once it has one.</summary>
public class BlockEntityData
{
	public bool bHasTransform;
	public Transform transform;
}
