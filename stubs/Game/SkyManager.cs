// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The sky; whoever runs the weather says whether the blood moon shows.</summary>
public static class SkyManager
{
	public static bool BloodMoonVisible;

	public static bool IsBloodMoonVisible() => BloodMoonVisible;
}
