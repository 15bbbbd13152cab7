// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The player's settings the mod reads.</summary>
public static class Settings
{
	public static class MinimapSettings
	{
		public static bool Enabled;
	}
}
