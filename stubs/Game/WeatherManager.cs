// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The weather: what the mod forces (-1: not forced), and the temperature and rainfall (0 to 1) now.</summary>
public class WeatherManager
{
	public static WeatherManager Instance;
	public static float forceWind = -1f;
	public static float forceRain = -1f;
	public static float forceClouds = -1f;

	public float temperature;
	public float rainfall;

	public float GetCurrentTemperatureValue() => temperature;

	public float GetCurrentRainfallValue() => rainfall;
}
