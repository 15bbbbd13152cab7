// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>A block's model; its rotation follows the block value's rotation.</summary>
public class BlockShape
{
	/// <summary>What a model is made for.</summary>
	public enum MeshPurpose
	{
		World
	}

	public Quaternion GetRotation(BlockValue _blockValue) => Quaternion.AngleAxis(90f * (_blockValue.rotation & 3), Vector3.up);
}
