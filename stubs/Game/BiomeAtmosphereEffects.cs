// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>
/// The colours of the sky over the day where the player is: each spectrum goes from its colour at
/// midnight (day time scalar 0) to its colour at noon (1).
/// </summary>
public class BiomeAtmosphereEffects
{
	public Color[] sky = { Color.black, Color.white };
	public Color[] sun = { Color.black, Color.white };
	public Color[] moon = { Color.white, Color.white };
	public Color[] fog = { Color.black, Color.white };
	public Color[] fogFade = { Color.black, Color.black };

	public Color GetSkyColorSpectrum(float _v) => Color.Lerp(sky[0], sky[1], _v);

	public Color GetSunColorSpectrum(float _v) => Color.Lerp(sun[0], sun[1], _v);

	public Color GetMoonColorSpectrum(float _v) => Color.Lerp(moon[0], moon[1], _v);

	public Color GetFogColorSpectrum(float _v) => Color.Lerp(fog[0], fog[1], _v);

	public Color GetFogFadeColorSpectrum(float _v) => Color.Lerp(fogFade[0], fogFade[1], _v);
}
