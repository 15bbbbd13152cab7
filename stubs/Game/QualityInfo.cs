// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>The colour of each quality tier (0 to 6), as the host loads it.</summary>
public static class QualityInfo
{
	public static readonly Color[] qualityColors = { Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white };

	public static Color GetTierColor(int _tier) => qualityColors[Mathf.Clamp(_tier, 0, qualityColors.Length - 1)];
}
