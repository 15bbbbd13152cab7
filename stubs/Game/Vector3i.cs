// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

public struct Vector3i : IEquatable<Vector3i>
{
	public int x;
	public int y;
	public int z;

	public static readonly Vector3i zero = new Vector3i(0, 0, 0);

	public Vector3i(int _x, int _y, int _z)
	{
		x = _x;
		y = _y;
		z = _z;
	}

	public bool Equals(Vector3i other) => x == other.x && y == other.y && z == other.z;
	public override bool Equals(object obj) => obj is Vector3i other && Equals(other);
	public override int GetHashCode() => (x * 397 ^ y) * 397 ^ z;
	public static bool operator ==(Vector3i a, Vector3i b) => a.Equals(b);
	public static bool operator !=(Vector3i a, Vector3i b) => !a.Equals(b);
	public override string ToString() => x + ", " + y + ", " + z;
}
