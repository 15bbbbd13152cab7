// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>Where and facing which way a player spawns; Undef is no position at all.</summary>
public struct SpawnPosition
{
	public static readonly SpawnPosition Undef = new SpawnPosition(new Vector3(0f, float.MinValue, 0f), 0f);

	public Vector3 position;
	public float heading;
	public int ClrIdx;

	public SpawnPosition(Vector3 _position, float _heading)
	{
		position = _position;
		heading = _heading;
		ClrIdx = 0;
	}

	public bool IsUndef() => position.Equals(Undef.position);
}
