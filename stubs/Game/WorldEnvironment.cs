// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Gives the sky, sun, moon and fog their colours each frame, from the biome's spectrums at the time of day.</summary>
public class WorldEnvironment : MonoBehaviour
{
	public World world;
	public EntityPlayerLocal localPlayer;
	/// <summary>The time of day as the spectrums read it: 0 at midnight, 1 at noon.</summary>
	public float dayTimeScalar;
	/// <summary>The fog curve's powers: by night (x) and by day (y).</summary>
	public Vector2 dataFogPow = new Vector2(1f, 1f);
	/// <summary>A fog density that replaces the computed one, and its colour; negative: none.</summary>
	public float fogDensityOverride = -1f;
	public Color fogColorOverride;
	public bool isUnderWater;
	/// <summary>Under water: the fog density (x) and how fast it is taken (y), and its colour.</summary>
	public Vector2 dataFogWater = new Vector2(0.5f, 1f);
	public Vector3 dataFogWaterColor;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SpectrumsFrameUpdate()
	{
		BiomeAtmosphereEffects effects = world?.BiomeAtmosphereEffects;
		if (effects == null || !localPlayer)
		{
			return;
		}
		SkyManager.SetSkyColor(effects.GetSkyColorSpectrum(dayTimeScalar));
		SkyManager.SetSunColor(effects.GetSunColorSpectrum(dayTimeScalar));
		SkyManager.SetMoonLightColor(effects.GetMoonColorSpectrum(dayTimeScalar));
		SkyManager.SetFogColor(effects.GetFogColorSpectrum(dayTimeScalar));
	}
}
