/*
 * Replaces SkyManager.UpdateSunMoonAngles. This version places dusk no earlier than 22:00 and,
 * during an active hive day in the scenario, computes the sky as if the time were 0. At most every
 * 0.2 seconds, a throttled step recomputes the target rotation from the time of day. Every call
 * then eases the shared static worldRotation toward that target, aims the sun or moon light,
 * places the moon sprite and feeds sun directions to the cloud shader. A second patch makes
 * IsBloodMoonVisible report true under heavy forced rain and clouds, which enlarges the moon
 * sprite here.
 */
using HarmonyLib;
using UnityEngine;


namespace Harmony.SkyManagerPatches
{
	// Token: 0x0200004E RID: 78
	internal class SkyManagerPatches
	{
		// Token: 0x02000057 RID: 87
		[HarmonyPatch(typeof(SkyManager))]
		[HarmonyPatch("UpdateSunMoonAngles")]
		public class UpdateSunMoonAnglesPatch
		{
			// Token: 0x060000B0 RID: 176
			public static bool Prefix(SkyManager __instance)
			{
				if (SkyManager.sunLight && SkyManager.moonLight)
				{
					int @int = GameStats.GetInt(EnumGameStats.DayLightLength);
					// Dusk defaults to 22 and moves later only when the daylight length exceeds 22
					// hours. Dawn is dusk minus the length, clamped at 0. For example, 18 hours
					// gives dusk 22 and dawn 4, and 23 hours gives dusk 23 and dawn 0.
					SkyManager.duskTime = 22f;
					if (@int > 22)
					{
						SkyManager.duskTime = Mathf.Clamp((float)@int, 0f, 23.999f);
					}
					SkyManager.dawnTime = Mathf.Clamp(SkyManager.duskTime - (float)@int, 0f, 23.999f);
					if ((double)Time.time - (double)SkyManager.worldRotationTime >= 0.2f || SkyManager.bUpdateSunMoonNow)
					{
						SkyManager.worldRotationTime = Time.time;
						if (RebirthUtilities.ScenarioSkip() && !GameManager.Instance.World.IsEditor() && !GameUtils.IsPlaytesting() && RebirthUtilities.IsHiveDayActive())
						{
							// Zeroing the timestamp lets the 0.2-second check pass again on later
							// calls, so during a hive day the target is recomputed on each of
							// them.
							SkyManager.worldRotationTime = 0f;
						}
						SkyManager.bUpdateSunMoonNow = false;
						float num = SkyManager.TimeOfDay();
						if (RebirthUtilities.ScenarioSkip() && !GameManager.Instance.World.IsEditor() && !GameUtils.IsPlaytesting() && RebirthUtilities.IsHiveDayActive())
						{
							num = 0f;
						}
						// Daylight maps to 0..1 and night to 1..2 before the halving below, so day
						// ends up as 0 to 0.5 and night as 0.5 to 1. For example, with dawn 4 and
						// dusk 22, time 13 gives 9/18 = 0.5 and then 0.25. Time 2 gives (2 + 2)/6
						// + 1 ≈ 1.667 and then about 0.833.
						if (num >= SkyManager.dawnTime && num < SkyManager.duskTime)
						{
							SkyManager.worldRotationTarget = (num - SkyManager.dawnTime) / (SkyManager.duskTime - SkyManager.dawnTime);
						}
						else
						{
							float num2 = 24f - SkyManager.duskTime;
							float num3 = num2 + SkyManager.dawnTime;
							if (num >= SkyManager.dawnTime)
							{
								SkyManager.worldRotationTarget = (num - SkyManager.duskTime) / num3;
							}
							else
							{
								SkyManager.worldRotationTarget = (num2 + num) / num3;
							}
							SkyManager.worldRotationTarget += 1f;
						}
						SkyManager.worldRotationTarget *= 0.5f;
						SkyManager.worldRotationTarget = Mathf.Clamp01(SkyManager.worldRotationTarget);
					}
					// When the target is more than half a turn away it is shifted by a full turn,
					// so the lerp takes the short way across the wrap. For example, rotation 0.98
					// and target 0.02 lerp toward 1.02, which gives 0.982.
					float num4 = SkyManager.worldRotationTarget - SkyManager.worldRotation;
					float num5 = SkyManager.worldRotationTarget;
					if ((double)num4 < -0.5)
					{
						num5 += 1f;
					}
					else if ((double)num4 > 0.5)
					{
						num5 -= 1f;
					}
					SkyManager.worldRotation = Mathf.Lerp(SkyManager.worldRotation, num5, 0.05f);
					// Folding back into 0..1 keeps the rotation a fraction of a turn after a lerp
					// that passes the wrap.
					if ((double)SkyManager.worldRotation < 0.0)
					{
						SkyManager.worldRotation += 1f;
					}
					else if ((double)SkyManager.worldRotation >= 1.0)
					{
						SkyManager.worldRotation -= 1f;
					}
					SkyManager.dayPercent = SkyManager.CalcDayPercent();
					double num6 = (double)SkyManager.worldRotation * 360.0;
					SkyManager.sunDirV = Quaternion.AngleAxis((float)num6, __instance.sunAxis) * __instance.sunStartV;
					SkyManager.moonLightRot = Quaternion.LookRotation(Quaternion.AngleAxis((float)num6, __instance.sunAxis) * __instance.moonStartV);
					float num7 = SkyManager.worldRotation * 360f;
					// While the sun has any intensity, its light angle is clamped to 14..166
					// degrees and the moon light is turned off. Otherwise, a moon colour that is
					// not black aims the moon light between 166 and 346 degrees.
					if ((double)SkyManager.sunIntensity >= 0.001)
					{
						if ((double)num7 < 14.0)
						{
							num7 = 14f;
						}
						if ((double)num7 > 166.0)
						{
							num7 = 166f;
						}
						Vector3 localEulerAngles = Quaternion.LookRotation(Quaternion.AngleAxis(num7, __instance.sunAxis) * __instance.sunStartV).eulerAngles;
						SkyManager.sunLightT.localEulerAngles = localEulerAngles;
						SkyManager.sunLight.shadowStrength = 1f;
						SkyManager.sunLight.shadows = ((SkyManager.sunIntensity > 0f) ? LightShadows.Soft : LightShadows.None);
						SkyManager.moonLight.enabled = false;
					}
					else if ((double)SkyManager.moonLightColor.grayscale > 0.0)
					{
						if ((double)num7 < 166.0)
						{
							num7 = 166f;
						}
						if ((double)num7 > 346.0)
						{
							num7 = 346f;
						}
						Vector3 localEulerAngles2 = Quaternion.LookRotation(Quaternion.AngleAxis(num7, __instance.sunAxis) * __instance.moonStartV).eulerAngles;
						SkyManager.moonLightT.localEulerAngles = localEulerAngles2;
						// The moon factor interpolates from 0.2 toward 1 by twice the brightness
						// option, then scales the fog light scale and moon brightness.
						float num8 = SkyManager.fogLightScale * SkyManager.moonBright * Utils.FastLerp(0.2f, 1f, GamePrefs.GetFloat(EnumGamePrefs.OptionsGfxBrightness) * 2f);
						SkyManager.moonLight.intensity = num8;
						SkyManager.moonLight.color = SkyManager.moonLightColor;
						SkyManager.moonLight.shadowStrength = 1f;
						SkyManager.moonLight.shadows = ((num8 > 0f) ? LightShadows.Soft : LightShadows.None);
						SkyManager.moonLight.enabled = true;
					}
					else
					{
						SkyManager.moonLight.enabled = false;
					}
					SkyManager.sunMoonDirV = SkyManager.sunDirV;
					// Below the sun intensity cutoff the combined direction follows the moon, and
					// the cloud shader receives that direction as _SunMoonDir.
					if ((double)SkyManager.sunIntensity < 0.001)
					{
						SkyManager.sunMoonDirV = SkyManager.moonLightRot * Vector3.forward;
					}
					if (!GameManager.IsDedicatedServer && SkyManager.mainCamera)
					{
						Vector3 position = SkyManager.mainCamera.transform.position;
						if (SkyManager.moonSpriteT)
						{
							// The moon sprite sits 45000 units from the camera, opposite the moon
							// light's forward direction, and faces along that offset. It is scaled
							// by 1.3 when IsBloodMoonVisible reports true.
							SkyManager.moonSpriteT.position = SkyManager.moonLightRot * Vector3.forward * -45000f;
							SkyManager.moonSpriteT.rotation = Quaternion.LookRotation(SkyManager.moonSpriteT.position, Vector3.up);
							SkyManager.moonSpriteT.position += position;
							float num9 = 6857.143f;
							if (SkyManager.IsBloodMoonVisible())
							{
								num9 *= 1.3f;
							}
							SkyManager.moonSpriteT.localScale = new Vector3(num9, num9, num9);
						}
						__instance.UpdateSunShaftSettings();
					}
					SkyManager.atmosphereSphere.Rotate(__instance.starAxis, SkyManager.worldRotation * 0.004f);
					// Shader vectors are pushed only when shader updates are on and a clouds
					// material exists. Every exit returns false, so the original method never
					// runs.
					if (!__instance.bUpdateShaders || !SkyManager.cloudsSphereMtrl)
					{
						return false;
					}
					SkyManager.cloudsSphereMtrl.SetVector("_SunDir", SkyManager.sunDirV);
					SkyManager.cloudsSphereMtrl.SetVector("_SunMoonDir", SkyManager.sunMoonDirV);
				}
				return false;
			}
		}

		// Token: 0x02000058 RID: 88
		[HarmonyPatch(typeof(SkyManager))]
		[HarmonyPatch("IsBloodMoonVisible")]
		public class IsBloodMoonVisiblePatch
		{
			// Token: 0x060000B1 RID: 177
			public static void Postfix(ref bool __result)
			{
				// Forced rain above 0.5 together with forced clouds of 0.7 or more counts as a
				// visible blood moon. Otherwise the original result stands.
				if (WeatherManager.forceRain > 0.5f && WeatherManager.forceClouds * 100f >= 70f)
				{
					__result = true;
				}
			}
		}
	}
}
