// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>The sky; whoever runs the weather says whether the blood moon shows.</summary>
public class SkyManager : MonoBehaviour
{
	public static bool BloodMoonVisible;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsBloodMoonVisible() => BloodMoonVisible;

	/// <summary>The fog color set by SetFogDebugColor (null: none set).</summary>
	public static Color? fogDebugColor;

	public static void SetFogDebugColor(Color _color)
	{
		fogDebugColor = _color;
	}
}
