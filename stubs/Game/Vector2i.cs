// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public struct Vector2i
{
	public int x;
	public int y;

	public Vector2i(int _x, int _y)
	{
		x = _x;
		y = _y;
	}

	public static Vector2i operator +(Vector2i a, Vector2i b) => new Vector2i(a.x + b.x, a.y + b.y);

	public override string ToString() => x + ", " + y;

	public static bool operator ==(Vector2i _a, Vector2i _b) => _a.x == _b.x && _a.y == _b.y;

	public static bool operator !=(Vector2i _a, Vector2i _b) => !(_a == _b);

	public override bool Equals(object _obj) => _obj is Vector2i other && this == other;

	public override int GetHashCode() => x * 8976890 + y;
}
