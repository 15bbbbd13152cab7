// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.IO;

/// <summary>The game's folders; the host (or a test) sets where the user's game data is.</summary>
public static class GameIO
{
	public static string UserGameDataDir = Path.Combine(Path.GetTempPath(), "GameUserData");

	public static string GetUserGameDataDir() => UserGameDataDir;
}
