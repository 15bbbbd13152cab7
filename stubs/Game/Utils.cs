// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public static class Utils
{
	public static int FastMax(int _a, int _b) => _a > _b ? _a : _b;
}
