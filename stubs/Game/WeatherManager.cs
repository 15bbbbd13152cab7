// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The weather: what the mod forces (-1: not forced), and the temperature and rainfall (0 to 1) now.</summary>
public class WeatherManager
{
	public static WeatherManager Instance;
	public static float forceWind = -1f;
	public static float forceRain = -1f;
	public static float forceClouds = -1f;

	/// <summary>The weather now: its fog.</summary>
	public static WeatherPackage currentWeather = new WeatherPackage();

	public float temperature;
	public float rainfall;

	public float GetCurrentTemperatureValue() => temperature;

	public float GetCurrentRainfallValue() => rainfall;

	/// <summary>How the weather tints a spectrum of the sky; the stand-in's weather leaves it as it is.</summary>
	public UnityEngine.Color GetWeatherSpectrum(UnityEngine.Color _color, AtmosphereEffect.ESpecIdx _spectrum, float _dayTimeScalar) => _color;

	public class WeatherPackage
	{
		/// <summary>How much fog (0 to 1) the weather adds.</summary>
		public float fog;

		public float FogPercent() => fog;
	}
}
