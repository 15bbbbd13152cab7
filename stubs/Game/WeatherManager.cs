// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The weather. The force values override the simulated weather; -1 leaves it to the simulation.</summary>
public class WeatherManager
{
	public static float forceWind = -1f;
	public static float forceRain = -1f;
	public static float forceClouds = -1f;
}
