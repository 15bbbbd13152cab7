// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The game's tick clock (20 ticks a second); the host (or a test) moves it.</summary>
public class GameTimer
{
	public static GameTimer Instance = new GameTimer();

	public ulong ticks;
}
