/*
 * Takes over each frame's update of sky, sun, moon and fog from biome and weather spectra. A night
 * weight from 0 to 1 is worked out from the time of day. With darker nights on, this weight pulls
 * the sky, sun and moon colours and the fog colour toward dark targets. Fog density is then set
 * per biome and per the fog setting, and eased toward by a wetness factor. That factor makes
 * changes gradual, except when leaving water or spawning in.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.WorldEnvironmentPatches
{
    /// <summary>
    /// Only a container for the nested patch class.
    /// </summary>
    class WorldEnvironmentPatches
    {
        [HarmonyPatch(typeof(WorldEnvironment))]
        [HarmonyPatch("SpectrumsFrameUpdate")]
        public class SpectrumsFrameUpdatePatch
        {
            /// <summary>
            /// Always returns false, so the original update never runs. isUnderWater is passed by
            /// ref because its value must persist between frames for the water-exit check.
            /// </summary>
            public static bool Prefix(WorldEnvironment __instance, World ___world, EntityPlayerLocal ___localPlayer, float ___dayTimeScalar, Vector2 ___dataFogPow, float ___fogDensityOverride, Color ___fogColorOverride, ref bool ___isUnderWater, Vector2 ___dataFogWater, Vector3 ___dataFogWaterColor)
            {
                // The Unity bool check on the player also fails for a destroyed object.
                if (___world == null || !___localPlayer)
                {
                    return false;
                }

                BiomeAtmosphereEffects biomeAtmosphereEffects = ___world.BiomeAtmosphereEffects;
                if (biomeAtmosphereEffects == null)
                {
                    return false;
                }

                float num = GameUtils.WorldTimeToHours(GameManager.Instance.World.worldTime);
                float num2 = GameUtils.WorldTimeToMinutes(GameManager.Instance.World.worldTime);
                float num3 = num + num2 / 60f; // this should give us the TIME in decimal format, in case it's 5.30 that should be 5.5 and so on 

                    //IF SCENARIO SKIP IS ON THAN TIME = 0
                if (RebirthUtilities.ScenarioSkip() && !___world.IsEditor() && !GameUtils.IsPlaytesting() && RebirthUtilities.IsHiveDayActive())
                {
                    // Forcing time to 0 puts the night weight at its full value of 1.
                    num3 = 0f;
                }

                // These colours, sampled at spectrum position 0 and weather-adjusted, replace the
                // current sky, sun and moon colours between hours 0 and 6 when darker nights is
                // on.
                Color color = biomeAtmosphereEffects.GetSkyColorSpectrum(0f);
                color = WeatherManager.Instance.GetWeatherSpectrum(color, AtmosphereEffect.ESpecIdx.SkyColor, 0f);

                var sunColor = biomeAtmosphereEffects.GetSunColorSpectrum(0f);
                sunColor = WeatherManager.Instance.GetWeatherSpectrum(sunColor, AtmosphereEffect.ESpecIdx.SunColor, 0f);

                var moonColor = biomeAtmosphereEffects.GetMoonColorSpectrum(0f);
                moonColor = WeatherManager.Instance.GetWeatherSpectrum(moonColor, AtmosphereEffect.ESpecIdx.MoonColor, 0f);

                var totalSpectrum = Color.black;

                // Night weight: it rises from 0 at 18:00 to 1 at 22:00, stays at 1 until 6:00,
                // then falls to 0 by 9:00. For example, 20.0 gives (20 − 18) / 4 = 0.5, and 7.5
                // gives 1 − 1.5 / 3 = 0.5.
                float SpectrumMax = 0f;

                    //GETTING SPECTRUM VALUES -----------RESPECTIVE TO TIME OF DAY---------------

                if (num3 >= 18 || num3 < 6)
                {

                    if (num3 >= 18 && num3 < 22)
                    {
                        SpectrumMax = (num3 - 18f) / 4f;
                    }
                    else if (num3 >= 22 && num3 <= 24)
                    {
                        SpectrumMax = 1f;
                    }
                    else if (num3 >= 0 && num3 < 6)
                    {
                        SpectrumMax = 1f;
                    }
                }
                else if (num3 >= 6 && num3 < 9)
                {
                    SpectrumMax = 1f - ((num3 - 6f) / 3f);
                }
                else
                {
                    // Between 9:00 and 18:00 there is no night darkening.
                    SpectrumMax = 0f;
                }


                Color skyColor = biomeAtmosphereEffects.GetSkyColorSpectrum(___dayTimeScalar);
                skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.SkyColor, ___dayTimeScalar);

                 bool isDarkNights = RebirthVariables.customDarkerNights;
                    
                //IF DARKER NIGHTS = TRUE
                //---need to override values

                if (isDarkNights == true)
                {
                    //IF CURRENT TIME HOUR = 0 THEN OVERRIDE VALUES 
                    if (num3 >= 0 && num3 < 6)
                    {
                        skyColor = color;
                    }
                    //----MIDNIGHT PURPLE OVERRIDE FOR BURNT FOREST------
                    var nightOverrideColor = Color.black;
                        
                    // In the burnt forest, unless scenario skip is on, the night target is purple
                    // instead of black.
                    if ((!RebirthUtilities.ScenarioSkip()) && RebirthVariables.currentBiome == "burnt_forest")
                    {
                        nightOverrideColor = new Color(0.5882353f, 0f, 1f);
                    }
                    

                    //--elimiate darker sky + override 
                    skyColor = Color.Lerp(skyColor, nightOverrideColor, SpectrumMax);
                    // At weight 1 the sky is fully the override colour; at 0 it is left as
                    // computed.
                    SkyManager.SetSkyColor(skyColor);
                }
                else
                {
                    SkyManager.SetSkyColor(skyColor);
                }


                //------------SAME FOR SUN COLOR-----------
                //IF CURRENT TIME HOUR = 0 THEN OVERRIDE VALUES 
                skyColor = biomeAtmosphereEffects.GetSunColorSpectrum(___dayTimeScalar);
                skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.SunColor, ___dayTimeScalar);

                if (isDarkNights == true)
                {
                    if (num3 >= 0 && num3 < 6)
                    {
                        skyColor = sunColor;
                    }
                        
                    //--elimiate darker sky + override 
                    skyColor = Color.Lerp(skyColor, Color.black, SpectrumMax);
                    SkyManager.SetSunColor(skyColor);
                }
                else
                {
                    SkyManager.SetSunColor(skyColor);
                }

                if (isDarkNights == true)
                {
                    // Sun intensity is the colour's alpha doubled, then faded to 0 by the night
                    // weight; at weight 0.5 it is half.
                    SkyManager.SetSunIntensity(Mathf.Lerp(skyColor.a * 2f, 0f, SpectrumMax));
                }
                else
                {
                    SkyManager.SetSunIntensity(skyColor.a * 2f);
                }

                //override moon color
                skyColor = biomeAtmosphereEffects.GetMoonColorSpectrum(___dayTimeScalar);
                skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.MoonColor, ___dayTimeScalar);
                // Grey target used to dim moonlight as night deepens.
                var darkMoonColor = new Color(0.125f, 0.125f, 0.125f, 1f);

                if (isDarkNights == true)
                {
                    skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.MoonColor, ___dayTimeScalar);
                    if (num3 >= 0 && num3 < 6)
                    {
                        skyColor = moonColor;
                    }

                    skyColor = Color.Lerp(skyColor, darkMoonColor, SpectrumMax);
                SkyManager.SetMoonLightColor(skyColor);
                }
                else
                {
                     SkyManager.SetMoonLightColor(skyColor);
                }


                // SET SPECTRUM COLOR TO SKYS FOG
                skyColor = biomeAtmosphereEffects.GetFogColorSpectrum(___dayTimeScalar);
                skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.FogColor, ___dayTimeScalar);
                var a = biomeAtmosphereEffects.GetFogFadeColorSpectrum(___dayTimeScalar);
                a = WeatherManager.Instance.GetWeatherSpectrum(a, AtmosphereEffect.ESpecIdx.FogFade, ___dayTimeScalar);

                // Fog fade start and end come from the fade spectrum's red and alpha channels.
                SkyManager.SetFogFade(1f - a.r - 0.5f, 1f - a.a);

                var skyFogColor = new Color(skyColor.r, skyColor.g, skyColor.b, 1f);
                var num4 = SkyManager.dayPercent;

                // Density is alpha raised to a power lerped from dataFogPow.y at dayPercent 0 to
                // dataFogPow.x at 1. Weather fog is then added and the total capped at 1. Because
                // the lerp is unclamped, a dayPercent outside 0 to 1 extrapolates.
                var fogDensity = Mathf.Pow(skyColor.a, Mathf.LerpUnclamped(___dataFogPow.y, ___dataFogPow.x, num4));
                fogDensity += WeatherManager.currentWeather.FogPercent();
                if (fogDensity > 1f)
                {
                    fogDensity = 1f;
                }

                // A non-negative override replaces both the density and the colour.
                if (___fogDensityOverride >= 0f)
                {
                    fogDensity = ___fogDensityOverride;
                    skyFogColor = ___fogColorOverride;
                }

                // wetness is the blend weight toward the new fog values. At 0.01 the fog moves 1%
                // of the way each frame, and at 1 it snaps straight to them.
                var wetness = 0.01f;
                if ((bool)___localPlayer.IsUnderwaterCamera)
                {
                    ___isUnderWater = true;
                    fogDensity = ___dataFogWater.x;
                    wetness = ___dataFogWater.y;
                    // Underwater fog colour is scaled from 0.35 at dayPercent 0 up to 1.0 at full
                    // day.
                    float num5 = 0.35f + SkyManager.dayPercent * 0.65f;
                    skyFogColor = new Color(___dataFogWaterColor.x * num5, ___dataFogWaterColor.y * num5,
                        ___dataFogWaterColor.z * num5, 1f);
                }
                else if (___isUnderWater)
                {
                    // On the first frame after leaving water the flag clears and the fog snaps
                    // back at once.
                    ___isUnderWater = false;
                    wetness = 1f;
                }

                if ((bool)___localPlayer.bPlayingSpawnIn)
                {
                    wetness = 1f;
                }

                // With darker nights, unless underwater or a fog override is set, totalSpectrum
                // stays black, so fog colour is pulled toward black by the night weight.
                if(!isDarkNights || ___isUnderWater || ___fogDensityOverride >= 0f)
                {
                    totalSpectrum = SkyManager.GetFogColor();
                }
                

                // On darker nights above water with no override, weather fog colour is pulled
                // toward black by the night weight. It is set directly, with no wetness blending.
                if (isDarkNights == true && !___isUnderWater && ___fogDensityOverride < 0f)
                {
                    skyColor = WeatherManager.Instance.GetWeatherSpectrum(skyColor, AtmosphereEffect.ESpecIdx.FogColor, ___dayTimeScalar);
                    skyColor = Color.Lerp(skyColor, totalSpectrum, SpectrumMax);
                    SkyManager.SetFogColor(skyColor);

                }
                else
                {
                    
                    // Otherwise the current fog colour is blended toward the target by wetness.
                    SkyManager.SetFogColor(Color.Lerp(totalSpectrum, skyFogColor, wetness));
                }

                string weatherFog = RebirthVariables.customWeatherFog;
                float vanillaFogDensity = SkyManager.GetFogDensity();


               
                      // The wasteland and burnt forest use fixed densities for each setting,
                      // replacing any computed, override or underwater density. Other biomes scale
                      // the computed value: half for "lower", × 1.3 for "higher" and × 1.6 for
                      // "highest".
                      if (RebirthVariables.currentBiome == "wasteland")
                {
                    if (weatherFog == "lower")
                    {
                        fogDensity = 0.15f;
                    }
                    else if (weatherFog == "higher")
                    {
                        fogDensity = 0.35f;
                    }
                    else if (weatherFog == "highest")
                    {
                        fogDensity = 0.45f;
                    }
                    else
                    {
                        fogDensity = 0.25f;
                    }
                }
                else if(RebirthVariables.currentBiome == "burnt_forest")
                {
                    if (weatherFog == "lower")
                    {
                        fogDensity = 0.2f;
                    }
                    else if (weatherFog == "higher")
                    {
                        fogDensity = 0.5f;
                    }
                    else if (weatherFog == "highest")
                    {
                        fogDensity = 0.6f;
                    }
                    else
                    {
                        fogDensity = 0.4f;
                    }
                }
                else
                {
                    if (weatherFog == "lower")
                    {
                        fogDensity /= 2;
                    }
                    else if (weatherFog == "higher")
                    {
                        fogDensity *= 1.3f;
                    }
                    else if (weatherFog == "highest")
                    {
                        fogDensity *= 1.6f;
                    }
                    
                }
                

                // Fog is removed at once for the "none" setting, or while flying when that option
                // is set.
                if (weatherFog == "none" || (RebirthVariables.disableFogOnFlight && ___localPlayer.IsFlyMode.Value == true))
                {
                    SkyManager.SetFogDensity(0);
                }
                else
                {
                    // For example, with vanilla density 0.2, a target of 0.25 and wetness 0.01,
                    // the fog moves to 0.2005 this frame.
                    SkyManager.SetFogDensity(Mathf.Lerp(vanillaFogDensity, fogDensity, wetness));
                }

                return false;
            }
        }




    }
}
