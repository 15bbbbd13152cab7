// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using UnityEngine;

public struct Vector3i : IEquatable<Vector3i>
{
	public int x;
	public int y;
	public int z;

	public static readonly Vector3i zero = new Vector3i(0, 0, 0);
	public static readonly Vector3i up = new Vector3i(0, 1, 0);

	public Vector3i(int _x, int _y, int _z)
	{
		x = _x;
		y = _y;
		z = _z;
	}

	public Vector3i(UnityEngine.Vector3 _v) : this(_v.x, _v.y, _v.z)
	{
	}

	/// <summary>The block that holds the point: each coordinate rounded down.</summary>
	public Vector3i(float _x, float _y, float _z)
	{
		x = Mathf.FloorToInt(_x);
		y = Mathf.FloorToInt(_y);
		z = Mathf.FloorToInt(_z);
	}

	public static Vector3i FromVector3Rounded(Vector3 _v) => new Vector3i(Mathf.RoundToInt(_v.x), Mathf.RoundToInt(_v.y), Mathf.RoundToInt(_v.z));

	public Vector3 ToVector3() => new Vector3(x, y, z);

	public int Volume() => x * y * z;

	public bool Equals(Vector3i other) => x == other.x && y == other.y && z == other.z;
	public override bool Equals(object obj) => obj is Vector3i other && Equals(other);
	public override int GetHashCode() => (x * 397 ^ y) * 397 ^ z;
	public static bool operator ==(Vector3i a, Vector3i b) => a.Equals(b);
	public static bool operator !=(Vector3i a, Vector3i b) => !a.Equals(b);
	public static Vector3i operator +(Vector3i a, Vector3i b) => new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3i operator -(Vector3i a, Vector3i b) => new Vector3i(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3i operator /(Vector3i a, int d) => new Vector3i(a.x / d, a.y / d, a.z / d);
	public static explicit operator Vector3(Vector3i v) => new Vector3(v.x, v.y, v.z);
	public override string ToString() => x + ", " + y + ", " + z;
}
