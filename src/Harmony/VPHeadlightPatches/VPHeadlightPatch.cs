/*
 * Takes over the per-frame update of vehicle headlights on Rebirth vehicles. Each item slot
 * holding a usable "resourceHeadlight" becomes a Headlights record, with durability, quality and a
 * side taken from the parity of the slot's index. The records then set each Unity Light's
 * intensity and range. A light is matched to a record by "left" or "right" in its name. When the
 * vehicle has only one light, it uses the first record.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace Harmony.VPHeadlightPatches
{
    /// <summary>
    /// Holds one usable headlight: durability is its fraction of uses left, and side is 0 for even
    /// slot indexes and 1 for odd ones.
    /// </summary>
    public class Headlights
    {
        public float durability;
        public int quality;
        public int side;

        public Headlights()
        {
        }

        public Headlights(float _durability, int _quality, int _side)
        {
            durability = _durability;
            quality = _quality;
            side = _side;
        }
    }

    [HarmonyPatch(typeof(VPHeadlight), "Update")]
    public class UpdatePatch
    {
        /// <summary>
        /// Always returns false, so the original Update never runs. A broken part, a non-Rebirth
        /// vehicle, or having no usable headlights ends the update early.
        /// </summary>
        public static bool Prefix(VPHeadlight __instance, float _dt)
        {
            if (__instance.IsBroken())
            {
                __instance.SetOn(false);
            }
            else
            {
                int amountOfHeadlights = 0;
                float durability = 0;
                int headlightQualityTotal = 0;
                float headlightQualityAvg = 0;


                int index = 0;

                List<Headlights> avgHeadlightsList = new List<Headlights>();

                Entity entityVehicle = __instance.vehicle.entity;
                EntityVehicleRebirth entityVehicleRebirth = entityVehicle as EntityVehicleRebirth;

                if (entityVehicleRebirth == null)
                {
                    return false;
                }

                // index counts every slot, including skipped ones, so the parity used for side
                // always follows the real slot position.
                foreach (ItemValue itemValue in entityVehicleRebirth.itemValues)
                {
                    // A slot is skipped when it is empty, has no uses left, or has no item class.
                    if (itemValue.type == ItemValue.None.type ||
                        ((itemValue.MaxUseTimes - itemValue.UseTimes <= 0) || itemValue.ItemClass == null))
                    {
                        index++;
                        continue;
                    }

                    if (itemValue.ItemClass.GetItemName() == "resourceHeadlight")
                    {
                        //ADDUP STUFF
                        durability += itemValue.PercentUsesLeft;
                        headlightQualityTotal += itemValue.Quality;
                        amountOfHeadlights += 1;

                        //INITIATE AVERAGE
                        headlightQualityAvg = headlightQualityTotal;

                        // For example, a headlight in slot 3 gets side 1 (right) and one in slot 2
                        // gets side 0 (left).
                        int side = index % 2;

                        avgHeadlightsList.Add(new Headlights()
                        {
                            quality = itemValue.Quality,
                            durability = itemValue.PercentUsesLeft,
                            side = side
                        });
                    }

                    index++;
                }

                // With no usable headlight the lights are turned off, even if slots exist.
                if (amountOfHeadlights == 0)
                {
                    __instance.SetOn(false);
                    return false;
                }

                // Lights are only changed when there are at least as many item slots as lights;
                // otherwise they keep their previous values.
                if (__instance.lights != null && entityVehicleRebirth.itemValues != null &&
                    !(entityVehicleRebirth.itemValues.Length < __instance.lights.Count))
                {
                    for (int j = 0; j < __instance.lights.Count; j++)
                    {
                        Light light = __instance.lights[j];

                        ItemValue itemValue = entityVehicleRebirth.itemValues[j];

                        float intensity = 0f;
                        float range = 0f;

                        // With a single light, j is 0, so the first usable headlight found sets
                        // the values.
                        if (__instance.lights.Count == 1)
                        {
                            headlightQualityAvg = avgHeadlightsList[j].quality;
                            float num = 0.2f + 0.3f * __instance.vehicle.EffectLightIntensity *
                                avgHeadlightsList[j].durability;
                            float num2 = 0.5f * headlightQualityAvg / 6f;
                            // Range is taken before the single-headlight 0.85 scale, so that scale
                            // only dims intensity. For example, with EffectLightIntensity 1,
                            // durability 1 and quality 6: num = 0.5 and range = 47.5. num2 = 0.5,
                            // and intensity = 1.25, or 1.175 with only one headlight.
                            range = 35f + 0.5f * (50f * num);

                            if (amountOfHeadlights == 1)
                            {
                                num *= 0.85f;
                            }

                            intensity = 0.25f + num + num2;
                        }
                        else
                        {
                            //CHECK INIIALLY WHERE THE HEADLIGHT ARE , LEFT OR RIGHT , IN ORDER TO PROPERLY ASSIGN RANGE
                            index = -1;
                            if (light.name.ToLower().Contains("left"))
                            {
                                index = 0;
                            }
                            else if (light.name.ToLower().Contains("right"))
                            {
                                index = 1;
                            }


                            // Every matching record overwrites the previous one, so the last match
                            // wins. A light named neither left nor right matches every record and
                            // takes the last headlight's values.
                            for (int i = 0; i < avgHeadlightsList.Count; i++)
                            {
                                if (avgHeadlightsList[i].side == index || (index == -1 && avgHeadlightsList.Count > 0))
                                {
                                    headlightQualityAvg = avgHeadlightsList[i].quality;
                                    float num = 0.2f + 0.3f * __instance.vehicle.EffectLightIntensity *
                                        avgHeadlightsList[i].durability;
                                    float num2 = 0.5f * headlightQualityAvg / 6f;
                                    range = 35f + 0.5f * (50f * num);

                                    if (amountOfHeadlights == 1)
                                    {
                                        num *= 0.85f;
                                    }

                                    intensity = 0.25f + num + num2;
                                }
                            }
                        }


                        // If no record matched this light's side, intensity and range are still 0
                        // and the light goes dark.
                        light.intensity = intensity;
                        light.range = range;
                    }
                }
            }

            return false;
        }
    }
}
