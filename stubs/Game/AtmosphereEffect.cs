// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The sky spectrums of a biome's atmosphere.</summary>
public class AtmosphereEffect
{
	public enum ESpecIdx
	{
		SkyColor,
		SunColor,
		MoonColor,
		FogColor,
		FogFade
	}
}
