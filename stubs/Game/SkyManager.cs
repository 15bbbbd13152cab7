// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>The sky; whoever runs the weather says whether the blood moon shows.</summary>
public static class SkyManager
{
	public static bool BloodMoonVisible;

	public static bool IsBloodMoonVisible() => BloodMoonVisible;

	/// <summary>The fog color set by SetFogDebugColor (null: none set).</summary>
	public static Color? fogDebugColor;

	public static void SetFogDebugColor(Color _color)
	{
		fogDebugColor = _color;
	}
}
