// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The world editor's game mode; GamePrefs' GameMode holds its TypeName while editing.</summary>
public class GameModeEditWorld
{
	public static readonly string TypeName = typeof(GameModeEditWorld).Name;
}
