// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>The sky; whoever runs the weather says whether the blood moon shows.</summary>
public class SkyManager : MonoBehaviour
{
	public static bool BloodMoonVisible;
	/// <summary>How far the day has come, 0 at night to 1 at noon.</summary>
	public static float dayPercent;
	/// <summary>The colours, sun intensity, fog fade and fog density the sky was last given.</summary>
	public static Color skyColor, sunColor, moonLightColor, fogColor;
	public static float sunIntensity, fogDensity, fogStart, fogEnd;

	public static void SetSkyColor(Color _color) => skyColor = _color;

	public static void SetSunColor(Color _color) => sunColor = _color;

	public static void SetSunIntensity(float _intensity) => sunIntensity = _intensity;

	public static void SetMoonLightColor(Color _color) => moonLightColor = _color;

	public static void SetFogFade(float _start, float _end)
	{
		fogStart = _start;
		fogEnd = _end;
	}

	public static Color GetFogColor() => fogColor;

	public static void SetFogColor(Color _color) => fogColor = _color;

	public static float GetFogDensity() => fogDensity;

	public static void SetFogDensity(float _density) => fogDensity = _density;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsBloodMoonVisible() => BloodMoonVisible;

	/// <summary>The fog color set by SetFogDebugColor (null: none set).</summary>
	public static Color? fogDebugColor;

	public static void SetFogDebugColor(Color _color)
	{
		fogDebugColor = _color;
	}
}
