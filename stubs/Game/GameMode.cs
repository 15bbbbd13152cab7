// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class GameMode
{
	/// <summary>The game modes by id.</summary>
	public static readonly GameMode[] modes = { new GameMode(), new GameModeCreative() };

	public static GameMode GetGameModeForId(int _id) => _id >= 0 && _id < modes.Length ? modes[_id] : null;
}
