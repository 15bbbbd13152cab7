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

	public override string ToString() => x + ", " + y;
}
