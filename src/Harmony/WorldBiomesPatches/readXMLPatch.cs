/*
 * Replaces the game's biome XML loader. It first clears the biome and POI tables. Then it fills
 * the static name-to-ID map from "biomemap" elements. Next it parses each "biome" against that
 * map, and last it builds POI map entries with their decals and blocks placed on top. Biomes must
 * come after the map is filled, and POIs can refer to block names. The one change is for the
 * "carsRandomHelperBiome" block: its chance is scaled by road type and by a vehicle density
 * setting.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;


namespace Harmony.WorldBiomesPatches
{
    [HarmonyPatch(typeof(WorldBiomes))]
    [HarmonyPatch("readXML")]
    public class readXMLPatch
    {
        /// <summary>
        /// Always returns false, so the original readXML never runs.
        /// </summary>
        public static bool Prefix(WorldBiomes __instance, XDocument _xml, bool _instantiateReferences)
        {
            // The tables are cleared first because the Add calls below throw on a duplicate color,
            // name or POI key. Without the clear, reloading would fail.
            System.Array.Clear(__instance.m_Id2BiomeArr, 0, __instance.m_Id2BiomeArr.Length);
            __instance.m_Color2BiomeMap.Clear();
            __instance.m_Name2BiomeMap.Clear();
            __instance.m_PoiMap.Clear();
            // nameToId is static and is never cleared here, so across reloads a name keeps the
            // first ID it was given.
            if (BiomeDefinition.nameToId == null)
            {
                BiomeDefinition.nameToId = new Dictionary<string, byte>();
            }

            foreach (XElement item in _xml.Descendants("biomemap"))
            {
                string attribute = item.GetAttribute("name");
                if (!BiomeDefinition.nameToId.ContainsKey(attribute))
                {
                    // byte.Parse throws on an ID outside 0–255 or one that is not a number. A
                    // repeated name keeps its first ID.
                    BiomeDefinition.nameToId.Add(attribute, byte.Parse(item.GetAttribute("id")));
                }
            }

            foreach (XElement item2 in _xml.Descendants("biome"))
            {
                string attribute2 = item2.GetAttribute("name");
                if (!BiomeDefinition.nameToId.ContainsKey(attribute2))
                {
                    // Every biome must already have a biomemap entry; loading stops with an
                    // exception otherwise.
                    throw new Exception("Parsing biomes. Biome with name '" + attribute2 + "' also needs an entry in the biomemap");
                }

                BiomeDefinition biomeDefinition = __instance.parseBiome(BiomeDefinition.nameToId[attribute2],
                    0, attribute2, item2, _instantiateReferences);
                // The array is indexed by the biome's byte ID. A repeated ID silently replaces the
                // earlier biome, unlike the two maps below.
                __instance.m_Id2BiomeArr[biomeDefinition.m_Id] = biomeDefinition;
                __instance.m_Color2BiomeMap.Add(biomeDefinition.m_uiColor, biomeDefinition);
                __instance.m_Name2BiomeMap.Add(biomeDefinition.m_sBiomeName, biomeDefinition);
            }

            // Set only after all biomes are registered.
            BiomeParticleManager.RegistrationCompleted = true;

            foreach (XContainer xContainer in _xml.Descendants("pois"))
            {
                foreach (XElement item3 in xContainer.Descendants("poi"))
                {
                    // The first character, such as '#', is dropped and the rest is read as hex, so
                    // "#FF0000" becomes 0xFF0000. This value is the POI map key.
                    uint num = global::System.Convert.ToUInt32(item3.GetAttribute("poimapcolor").Substring(1), 16);
                    int surfaceOffset = 0;
                    int smoothness = 0;
                    int startTunnel = 0;
                    if (item3.HasAttribute("surfaceoffset"))
                    {
                        surfaceOffset = global::System.Convert.ToInt32(item3.GetAttribute("surfaceoffset"));
                    }

                    if (item3.HasAttribute("smoothness"))
                    {
                        int num2 = global::System.Convert.ToInt32(item3.GetAttribute("smoothness"));
                        // Negative smoothness becomes 0; start tunnel below is clamped the same
                        // way.
                        smoothness = ((num2 < 0) ? 0 : num2);
                    }

                    if (item3.HasAttribute("starttunnel"))
                    {
                        int num3 = global::System.Convert.ToInt32(item3.GetAttribute("starttunnel"));
                        startTunnel = ((num3 < 0) ? 0 : num3);
                    }

                    BlockValue blockBase = BlockValue.Air;
                    if (item3.HasAttribute("blockname"))
                    {
                        // When references are not instantiated, block names are not resolved and
                        // Air is used instead.
                        blockBase = (_instantiateReferences
                            ? __instance.getBlockValueForName(item3.GetAttribute("blockname"))
                            : BlockValue.Air);
                    }

                    BlockValue blockBelow = BlockValue.Air;
                    if (item3.HasAttribute("blockbelow"))
                    {
                        blockBelow = (_instantiateReferences
                            ? __instance.getBlockValueForName(item3.GetAttribute("blockbelow"))
                            : BlockValue.Air);
                    }

                    // A value of -1 means the attribute was absent; the same holds for yposfill.
                    int yPos = -1;
                    if (item3.HasAttribute("ypos"))
                    {
                        yPos = int.Parse(item3.GetAttribute("ypos"));
                    }

                    int yPosFill = -1;
                    if (item3.HasAttribute("yposfill"))
                    {
                        yPosFill = int.Parse(item3.GetAttribute("yposfill"));
                    }

                    PoiMapElement poiMapElement = new PoiMapElement(num, item3.GetAttribute("prefab"), blockBase,
                        blockBelow, surfaceOffset, yPos, yPosFill, startTunnel);
                    // A second POI with the same color throws here.
                    __instance.m_PoiMap.Add(num, poiMapElement);

                    // Only direct children are read; elements other than decal and blockontop are
                    // ignored.
                    foreach (XElement item4 in item3.Elements())
                    {
                        if (item4.Name == "decal")
                        {
                            int num4 = global::System.Convert.ToInt32(item4.GetAttribute("texture"));
                            BlockFace blockFace =
                                (BlockFace)global::System.Convert.ToInt32(item4.GetAttribute("face"));
                            float decalProbability =
                                StringParsers.ParseFloat(item4.GetAttribute("prob"), 0, -1, NumberStyles.Any);
                            poiMapElement.decals.Add(new PoiMapDecal(num4, blockFace, decalProbability));
                        }

                        if (item4.Name == "blockontop")
                        {
                            BlockValue blockValue = _instantiateReferences
                                ? __instance.getBlockValueForName(item4.GetAttribute("blockname"))
                                : BlockValue.Air;
                            float placeBlocksProbability =
                                StringParsers.ParseFloat(item4.GetAttribute("prob"), 0, -1, NumberStyles.Any);

                            if (item4.GetAttribute("blockname") == "carsRandomHelperBiome")
                            {
                                // The multiplier depends on the POI's name attribute; any other
                                // name keeps 1.
                                string biomeName = item3.GetAttribute("name");

                                float biomeMultiplier = 1f;

                                if (biomeName == "City Asphalt")
                                {
                                    biomeMultiplier = 2.67f;
                                }
                                else if (biomeName == "Country Road Asphalt")
                                {
                                    biomeMultiplier = 1.335f;
                                }
                                else if (biomeName == "Road Gravel")
                                {
                                    biomeMultiplier = 1f;
                                }


                                // The setting is read as a percentage. For example, a chance of
                                // 0.01 on City Asphalt with the setting "150" gives 0.01 × 2.67 ×
                                // 1.5 = 0.04005. A setting that is not a number throws here.
                                placeBlocksProbability = placeBlocksProbability * biomeMultiplier * (float.Parse(RebirthVariables.customVehicleDensityMultiplier) / 100);
                            }

                            // Blocks sit at vertical offset 0 unless "offset" is given.
                            int yOffset = item4.HasAttribute("offset") ? int.Parse(item4.GetAttribute("offset")) : 0;

                            poiMapElement.blocksOnTop.Add(new PoiMapBlock(blockValue, placeBlocksProbability, yOffset));
                        }
                    }
                }
            }

            // Returns false so the original loader is skipped.
            return false;
            
        }
        
    }





}
