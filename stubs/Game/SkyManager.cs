// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>The sky; whoever runs the weather says whether the blood moon shows.</summary>
public class SkyManager : MonoBehaviour
{
	public static bool BloodMoonVisible;
	/// <summary>The sun's and the moon's lights and transforms, the moon's sprite, the sky sphere, the clouds' material and the camera.</summary>
	public static Light sunLight, moonLight;
	public static Transform sunLightT, moonLightT, moonSpriteT, atmosphereSphere;
	public static Material cloudsSphereMtrl;
	public static Camera mainCamera;
	/// <summary>Dusk and dawn (hours), and the world's turn: 0 at dawn, 0.5 at dusk, where it heads and when that was last worked out.</summary>
	public static float duskTime = 22f, dawnTime = 4f;
	public static float worldRotation, worldRotationTarget, worldRotationTime;
	public static bool bUpdateSunMoonNow;
	public static Vector3 sunDirV, sunMoonDirV;
	public static Quaternion moonLightRot = Quaternion.identity;
	/// <summary>How bright the moon is, and how much the fog lets the light through.</summary>
	public static float moonBright = 1f, fogLightScale = 1f;

	/// <summary>The axis the sun and moon turn about, where they start (at dawn), and the stars' axis.</summary>
	public Vector3 sunAxis = Vector3.left;
	public Vector3 sunStartV = Vector3.forward;
	public Vector3 moonStartV = -Vector3.forward;
	public Vector3 starAxis = Vector3.up;
	public bool bUpdateShaders = true;
	/// <summary>How many times the sun shafts were set up.</summary>
	public int sunShaftUpdates;

	/// <summary>The hour of the day, with its fraction.</summary>
	public static float TimeOfDay()
	{
		ulong worldTime = GameManager.Instance.World.worldTime;
		return GameUtils.WorldTimeToHours(worldTime) + GameUtils.WorldTimeToMinutes(worldTime) / 60f;
	}

	/// <summary>How high the sun stands: 0 from dusk to dawn, 1 at noon.</summary>
	public static float CalcDayPercent() => Mathf.Clamp01(Mathf.Sin(worldRotation * 2f * Mathf.PI));

	public void UpdateSunShaftSettings() => sunShaftUpdates++;

	/// <summary>Turns the world to the time of day at once.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateSunMoonAngles()
	{
		float hour = TimeOfDay();
		worldRotation = worldRotationTarget = hour >= dawnTime && hour < duskTime ? (hour - dawnTime) / (duskTime - dawnTime) * 0.5f : 0.5f;
		dayPercent = CalcDayPercent();
	}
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
