/*
 * Builds a table that maps ten-wide integer ranges, from (0, 10) up to an open-ended (590, 9999),
 * to shuffled lists of entity ids. BuildSpecificEntityGroups reads the spawn settings in
 * RebirthVariables once at the start and turns them into multipliers and flags. It then fills one
 * list per range by calling AddEntityToGroupFromCount2 and AddEntityToGroup2 with the class's pool
 * collections and counts chosen for that range. Two flags decide which extra layers join the
 * sleeper pools in each list: a biome layer (biome pools, tornadoes, bandits, survivors) and a
 * blood moon layer whose counts grow with the horde night multipliers. Each list goes through
 * RandomizeList before it is stored, and the caller's dictionary reference is replaced with the
 * new one.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Reflection.Emit;
using UnityEngine;

#region RebirthUtilities

#pragma warning disable
public partial class RebirthUtilities
{
    #region Spawning &  Groups
    /// <summary>
    /// Assigns a new dictionary to groupToBuild, so the caller's old dictionary is dropped, not
    /// cleared, and any other reference to it keeps its old contents. That assignment happens
    /// before the multiplier strings are parsed, so if a parse throws, the caller is left with an
    /// empty dictionary. With both flags false, each band still gets a list built only from sleeper
    /// pools; the flags only add layers on top. With turbo horde night on, the method also writes
    /// RebirthVariables.customXRayDetection, a side effect beyond the ref argument.
    /// </summary>
    public static void BuildSpecificEntityGroups(ref Dictionary<(int, int), List<int>> groupToBuild, bool buildBiomeGroup = false, bool buildBloodMoonGroup = false)
    {
        // The list created here is never stored; the first band block assigns a fresh list before
        // adding anything.
        List<int> tempEntityGroup = new List<int>();
        // Keys are the (lower, upper) pairs added at the end of each band block. Dictionary.Add
        // throws on a repeated key, so each band must keep a distinct pair.
        groupToBuild = new Dictionary<(int, int), List<int>>();
        // The setting is a percentage stored as a string, and dividing by 100 turns it into a
        // factor. For example, "150" becomes 1.5, which turns a base bandit count of 8 into 12.
        // float.Parse uses the current culture and throws on text that is not a number, so the
        // same string can parse to different values under different locales.
        float finalBanditMulti = float.Parse(RebirthVariables.customBanditSpawnMultiplier) / 100;
        // Same conversion as for bandits. A setting of "0" gives 0, and the > 0 checks below then
        // skip every survivor call instead of passing a count of zero.
        float finalSurvivorMulti = float.Parse(RebirthVariables.customSurvivorSpawnMultiplier) / 100;
        // Tornado counts have no > 0 guard below, so "0" still makes the tornadosLow calls, with a
        // count of 0. For example, "25" gives 0.25, and (int)(4 * 0.25) is 1.
        float finalTornadoMulti = float.Parse(RebirthVariables.customTornadosMultiplier) / 100;
        // Read once here. Every band's plus-pool layer is gated on this copy, not on the trigger
        // flags computed below.
        bool hordeNightModifier = RebirthVariables.customHordeNight;
        bool hordeNightTurbo = RebirthVariables.customHordeNightTurbo;
        // A local copy of the integer multiplier. Scaling it below does not change
        // RebirthVariables.HNMultiplier itself.
        int finalHordeNightMulti = RebirthVariables.HNMultiplier;
        int finalHordeNightPlusMulti = RebirthVariables.HNPMultiplier;
        // A constant 100 passed unchanged to every AddEntityToGroup2 call. Nothing in this method
        // alters it.
        float radiatedTaintedChance = 100f;
        // Both trigger flags start false, and at most one becomes true. Modifier alone sets the
        // medium flag; modifier plus turbo sets the high flag. With the modifier off, both stay
        // false, and the AddEntityToGroup2 calls that would receive them are skipped anyway.
        bool triggerHTLevelsMedManual = false;
        bool triggerHTLevelsHighManual = false;
        // Turbo only counts when the modifier is also on; turbo alone leaves both multipliers as
        // read. For example, an HNMultiplier of 2 becomes 6 with modifier and turbo, 4 with the
        // modifier only, and stays 2 otherwise.
        if (hordeNightModifier && hordeNightTurbo)
        {
            finalHordeNightMulti *= 3;
            // Sets the global flag to true here, and this method never sets it back to false. A
            // later call with turbo off therefore leaves it true.
            RebirthVariables.customXRayDetection = true;
        }
        else if (hordeNightModifier)
        {
            // The modifier without turbo doubles only the base multiplier.
            // finalHordeNightPlusMulti keeps its read value in this case, because the second check
            // below requires turbo.
            finalHordeNightMulti *= 2;
            triggerHTLevelsMedManual = true;
        }
        // Repeats the turbo test so that the plus multiplier is tripled only when both flags are
        // on. For example, an HNPMultiplier of 1 becomes 3, and the 430-and-up bands then pass 9 *
        // 3 = 27 to AddEntityToGroup2.
        if (hordeNightModifier && hordeNightTurbo)
        {
            finalHordeNightPlusMulti *= 3;
            // With turbo, the high flag is true and the medium flag stays false. Every
            // AddEntityToGroup2 call below therefore receives the pair (false, true).
            triggerHTLevelsHighManual = true;
        }
        // NPCs are included by default. Only the exact setting "neverspawn" turns them off, and
        // this covers both bandits and survivors in every band.
        bool includeNPCs = true;
        // String == is an ordinal, case-sensitive comparison and returns false for null rather
        // than throwing. So "NeverSpawn" or a null setting still leaves includeNPCs true.
        if (RebirthVariables.customDelayNPCSpawns == "neverspawn")
        {
            includeNPCs = false;
        }
        // 00-10
        {
            // Each band starts a brand-new list. Reusing one list would store the same object
            // under several keys, and later additions would change bands already built.
            tempEntityGroup = new List<int>();
            // The sleeper counts in this lowest band sum to 300 (240 + 40 + 20). Bands up to 380
            // mostly keep a total near 300 while shifting weight toward the pools named higher.
            // From 380 the total falls step by step to 180.
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 240);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 20);
            // In this band the biome layer adds biomesLow with count 4, and it keeps that count
            // through 100-110. The NPC block is nested inside it, so with buildBiomeGroup false no
            // bandit or survivor pool enters any band.
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                if (includeNPCs)
                {
                    // The multiplier test comes before the delay test. A bandit setting of "0"
                    // skips the call regardless of the delay string.
                    if (finalBanditMulti > 0)
                    {
                        // In this first band NPCs come only when the delay setting is exactly
                        // "nodelay"; "gs10" and "gs20" keep them out here. With bandit setting
                        // "100", the call gets (int)(8 * 1.0) = 8.
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay")
                        {
                            AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(8 * finalBanditMulti));
                        }
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Same delay rule for survivors. A survivor setting of "40" passes (int)(8
                        // * 0.4) = 3, since 3.2 is truncated toward zero.
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay")
                        {
                            AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(8 * finalSurvivorMulti));
                        }
                    }
                }
            }
            // This layer does not depend on hordeNightModifier. With the modifier off and
            // HNMultiplier 1, the counts are 4 and 3; with modifier and turbo they become 12 and
            // 9.
            if (buildBloodMoonGroup)
            {
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
            }
            // RandomizeList is called only for what it does to the list itself. Any return value
            // is dropped, so only in-place changes reach the stored list.
            RandomizeList<int>(tempEntityGroup);
            // The first key. Its upper value, 10, is the lower value of the next key, and the same
            // chaining runs through every band.
            groupToBuild.Add((0, 10), tempEntityGroup);
        }
        // 10-20
        {
            tempEntityGroup = new List<int>();
            // The total stays 300 (200 + 60 + 40). sleepersLow drops by 40, and sleepersLowMed and
            // sleepersMed gain 20 each.
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 200);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // Here "gs10" also lets NPCs in, so each delay step admits NPCs one band
                        // later. A value outside the listed strings, such as "gs30", admits none
                        // until 30-40, where the delay is no longer checked.
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay" || RebirthVariables.customDelayNPCSpawns == "gs10")
                        {
                            AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(8 * finalBanditMulti));
                        }
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors follow the same two accepted delay values. With survivor
                        // setting "250" the call receives 20.
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay" || RebirthVariables.customDelayNPCSpawns == "gs10")
                        {
                            AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(8 * finalSurvivorMulti));
                        }
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde counts repeat those of 0-10 and stay at 4 and 3 units of
                // finalHordeNightMulti until 30-40 adds a third pool.
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
            }
            RandomizeList<int>(tempEntityGroup);
            // Added only after shuffling. A list added before RandomizeList would be the same
            // object, but code reading the dictionary between those steps would see it unshuffled.
            groupToBuild.Add((10, 20), tempEntityGroup);
        }
        // 20-30
        {
            tempEntityGroup = new List<int>();
            // sleepersHigh first appears here, with 20 taken from sleepersLow (140 + 80 + 60 + 20
            // = 300).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // "gs20" is the last delay value checked anywhere. From the next band on,
                        // only includeNPCs and the multipliers decide whether NPCs are added.
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay" || RebirthVariables.customDelayNPCSpawns == "gs10" || RebirthVariables.customDelayNPCSpawns == "gs20")
                        {
                            AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(8 * finalBanditMulti));
                        }
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        if (RebirthVariables.customDelayNPCSpawns == "nodelay" || RebirthVariables.customDelayNPCSpawns == "gs10" || RebirthVariables.customDelayNPCSpawns == "gs20")
                        {
                            AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(8 * finalSurvivorMulti));
                        }
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                // This is the first band with the plus layer. It is gated on hordeNightModifier,
                // so it is skipped when the modifier is off even though buildBloodMoonGroup is
                // true.
                if (hordeNightModifier)
                {
                    // With the modifier only and HNPMultiplier 2, this passes count 8 with the
                    // medium flag true and the high flag false. With modifier and turbo, it passes
                    // 24 with the flags reversed.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The horde layer here totals 7 units of finalHordeNightMulti plus 4 units of
            // finalHordeNightPlusMulti. With HNMultiplier and HNPMultiplier both 1 and turbo on,
            // that is 21 + 12 = 33.
            groupToBuild.Add((20, 30), tempEntityGroup);
        }
        // 30-40
        {
            tempEntityGroup = new List<int>();
            // sleepersLowMed is now the largest count at 100. The total is still 300 (80 + 100 +
            // 80 + 40).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // The biome layer now adds tornadoes after biomesLow. Every later band keeps a
                // tornadosLow call inside its biome layer.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                // The count is (int)(4 * finalTornadoMulti) in this and every later band. A
                // setting of "100" gives 4, "10" gives 0, and "300" gives 12.
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    // From here on, the delay string is no longer consulted. The bandit weight
                    // splits into 5 low and 7 low-med, 12 base in total against 8 before. At "50",
                    // truncation gives (int)2.5 = 2 and (int)3.5 = 3, a sum of 5 rather than 6.
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors get the same 5 and 7 split. Each product is truncated
                        // separately, so small multipliers lose more, relatively, than large ones.
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                // hordeNightLowHigh joins with 2 units, making the base horde weight 9 units (4 +
                // 3 + 2). With a multiplier of 6 (turbo, HNMultiplier 2), that is 24, 18 and 12.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer keeps 4 units here, as in 20-30. With the modifier only and
                    // HNPMultiplier 3, the call receives 12.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            groupToBuild.Add((30, 40), tempEntityGroup);
        }
        // 40-50
        {
            tempEntityGroup = new List<int>();
            // sleepersMed now passes sleepersLowMed (70 + 80 + 90 + 60 = 300), and sleepersHigh
            // grows by 20.
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 70);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 90);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // The biome layer is the same as in 30-40: biomesLow 4, then tornadoes.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    // The NPC counts match 30-40. A bandit setting of "200" passes 10 and 14.
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // With survivor setting "20", both calls pass (int)1.0 = 1 and (int)1.4 =
                        // 1.
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools and counts match 30-40. With HNMultiplier 3 and the modifier
                // only (multiplier 6), this gives 24, 18 and 12.
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 4 units of the plus multiplier.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Each key's upper value equals the next key's lower value, so the pairs form an
            // unbroken chain from 0 to 9999.
            groupToBuild.Add((40, 50), tempEntityGroup);
        }
        // 50-60
        {
            tempEntityGroup = new List<int>();
            // sleepersLow and sleepersLowMed are now equal at 60, and sleepersMed reaches 100 (60
            // + 60 + 100 + 80 = 300).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                // Tornado counts do not change with the band. Only the setting changes them, so
                // the same factor applies from 30-40 up.
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The bandit counts are unchanged from 30-40 through this band. Together
                        // with the survivors, the base NPC count is 24.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The three base horde pools keep the 4 / 3 / 2 weighting started in 30-40.
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus count rises to 5 units. With HNPMultiplier 1 and turbo, the call
                    // receives 15.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This band still draws only on the low and low-med NPC pools, if the biome layer is
            // on.
            groupToBuild.Add((50, 60), tempEntityGroup);
        }
        // 60-70
        {
            tempEntityGroup = new List<int>();
            // sleepersHigh is now the largest count at 100. The four counts sum to 290 (50 + 50 +
            // 90 + 100), the first total below 300.
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 50);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 50);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 90);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 100);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                // The biome layer repeats: biomesLow 4 and tornadoes.
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // Bandit weight now spreads over three pools, 4 + 6 + 4 = 14 base, and
                        // banditsMed first appears. At "75", the products 3.0, 4.5 and 3.0
                        // truncate to 3, 4 and 3.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors use the same 4 / 6 / 4 shape and gain survivorsMed here.
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools are the same as in 30-60, giving a base weight of 9 units.
                AddEntityToGroupFromCount2(hordeNightLowLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 5 units of the plus multiplier, as in 50-60.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band whose horde layer includes hordeNightLowLow.
            groupToBuild.Add((60, 70), tempEntityGroup);
        }
        // 70-80
        {
            tempEntityGroup = new List<int>();
            // sleepersLow and sleepersLowMed both drop to 40, and sleepersHigh climbs to 120.
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 90);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 120);
            // sleepersFeralLow first appears, with 20. The five counts sum to 310 (40 + 40 + 90 +
            // 120 + 20).
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC pools and counts stay as in 60-70.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer shifts up: hordeNightLowLow drops out, hordeNightLowMed takes 4
                // units, hordeNightLowHigh 3, and hordeNightMedLow first appears with 2.
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                // hordeNightMedLow enters with the smallest weight here. It grows to 3 units at
                // 110-120 and 4 units at 160-170.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus count rises to 6 units and stays there through 120-130. With
                    // HNPMultiplier 2 and turbo, that is 36.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde weight is still 9 units, now spread over the shifted pools.
            groupToBuild.Add((70, 80), tempEntityGroup);
        }
        // 80-90
        {
            tempEntityGroup = new List<int>();
            // The low pools drop to 30 each, and sleepersFeralLow doubles to 40 (30 + 30 + 80 +
            // 120 + 40 = 300).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 30);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 30);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                // The biome layer is unchanged: biomesLow 4, then tornadoes.
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // A bandit setting of "120" gives 1.2, and the three calls pass (int)4.8 =
                        // 4, (int)7.2 = 7 and 4.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 70-80. A multiplier of 4 (HNMultiplier 2, modifier only)
                // gives 16, 12 and 8.
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // 6 units of the plus multiplier, the same as 70-80.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            groupToBuild.Add((80, 90), tempEntityGroup);
        }
        // 90-100
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralLow climbs to 60, and sleepersHigh eases to 110. The total is 290 (20 +
            // 20 + 80 + 110 + 60).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 110);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesLow keeps count 4 here. It doubles at 110-120.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC layer is identical to 60-90.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools and weights still match 70-80.
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 6 units.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde and plus layers in this band are the same as in the two bands before
            // it.
            groupToBuild.Add((90, 100), tempEntityGroup);
        }
        // 100-110
        {
            tempEntityGroup = new List<int>();
            // The low pools are at 15 each, and sleepersFeralLow is at 80 (15 + 15 + 75 + 105 + 80
            // = 290).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 15);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 15);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 75);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 105);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // This is the last band with biomesLow at 4.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 4);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC layer is still the 4 / 6 / 4 shape starting from the low pools.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 70-80, with hordeNightMedLow at 2 units.
                AddEntityToGroupFromCount2(hordeNightLowMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 6 units of the plus multiplier.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            groupToBuild.Add((100, 110), tempEntityGroup);
        }
        // 110-120
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralLow ties sleepersHigh at 100 (10 + 10 + 70 + 100 + 100 = 290).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 10);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 10);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 70);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 100);
            if (buildBiomeGroup)
            {
                // biomesLow doubles to 8, and biomesMed joins with 6. This pairing holds through
                // 150-160.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // This is the last band where banditsLow and survivorsLow are added.
                        AddEntityToGroupFromCount2(banditsLow, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLow, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer moves up again: hordeNightLowHigh 4, hordeNightMedLow 3, and
                // hordeNightMedMed first appears with 2.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer is still a single pool at 6 units.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The totals stay at 9 units of base horde weight and 6 of plus weight.
            groupToBuild.Add((110, 120), tempEntityGroup);
        }
        // 120-130
        {
            tempEntityGroup = new List<int>();
            // This is the last band with sleepersLow and sleepersLowMed, at 5 each. The total is
            // 295 (5 + 5 + 65 + 100 + 120).
            AddEntityToGroupFromCount2(sleepersLow, ref tempEntityGroup, 5);
            AddEntityToGroupFromCount2(sleepersLowMed, ref tempEntityGroup, 5);
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 65);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 120);
            if (buildBiomeGroup)
            {
                // biomesLow 8 and biomesMed 6, as in 110-120.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // NPC tiers step up: banditsLow drops out, and banditsLowMed 4, banditsMed
                        // 6 and banditsMedHigh 4 make the same 14 base. At "100", the calls pass
                        // exactly 4, 6 and 4.
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors step up the same way and gain survivorsMedHigh.
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 110-120.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // This is the last band where the plus layer is a single plusLow call.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            groupToBuild.Add((120, 130), tempEntityGroup);
        }
        // 130-140
        {
            tempEntityGroup = new List<int>();
            // The two lowest sleeper pools are gone, and sleepersFeralMed first appears with 20
            // (40 + 100 + 140 + 20 = 300).
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // The biome layer repeats the 110-120 counts.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC counts match 120-130.
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde layer is still hordeNightLowHigh, MedLow and MedMed.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer now splits over two pools, plusLow 4 and plusMed 2. Both
                    // calls get the same trigger flags, and the total stays 6 units.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    // hordeNightPlusMed first appears with 2 units. With HNPMultiplier 1 and the
                    // modifier only, this passes 2.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 2 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The plus weight starts moving from plusLow to plusMed here. By 200-210 plusLow is
            // gone.
            groupToBuild.Add((130, 140), tempEntityGroup);
        }
        // 140-150
        {
            tempEntityGroup = new List<int>();
            // sleepersMed is down to 30, and sleepersFeralMed is at 40 (30 + 90 + 140 + 40 = 300).
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 30);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 90);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // The biome layer is the same as in 110-140.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC counts still match 120-130.
                        AddEntityToGroupFromCount2(banditsLowMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsLowMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools are unchanged from 110-140.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The same 4 / 2 split of the plus layer as in 130-140.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 2 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band where biomesLow appears.
            groupToBuild.Add((140, 150), tempEntityGroup);
        }
        // 150-160
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralMed grows to 60, and sleepersMed is down to 20 (20 + 80 + 140 + 60 =
            // 300).
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // The biome layer still pairs biomesLow 8 and biomesMed 6 in this band.
                AddEntityToGroupFromCount2(biomesLow, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC tiers rise again: banditsMed 4, banditsMedHigh 6, and
                        // banditsHigh first appears with 4. A setting of "250" passes 10, 15 and
                        // 10.
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors rise the same way, and survivorsHigh first appears.
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools still match 110-140.
                AddEntityToGroupFromCount2(hordeNightLowHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer splits evenly here, 3 units each for plusLow and plusMed.
                    // With turbo and HNPMultiplier 1, each call gets 9.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The plus weight is still 6 units in total, now balanced.
            groupToBuild.Add((150, 160), tempEntityGroup);
        }
        // 160-170
        {
            tempEntityGroup = new List<int>();
            // This is the last band with sleepersMed, at 10 (10 + 70 + 140 + 80 = 300).
            AddEntityToGroupFromCount2(sleepersMed, ref tempEntityGroup, 10);
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 70);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesLow drops out, and biomesMed alone takes 8 from here through 200-210.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC counts match 150-160.
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer shifts: hordeNightMedLow 4, MedMed 3, and hordeNightMedHigh
                // first appears with 2.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The even 3 / 3 plus split continues from 150-160.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde weight is still 9 units, now in the medium-tier pools.
            groupToBuild.Add((160, 170), tempEntityGroup);
        }

        // 170-180
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralHigh first appears, with 20, and sleepersMed is gone (60 + 120 + 100 +
            // 20 = 300).
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesMed 8 and tornadoes.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC counts match 150-170.
                        AddEntityToGroupFromCount2(banditsMed, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(6 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(4 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMed, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(6 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(4 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 160-170.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus weight tips toward plusMed, 2 units low and 4 units med. With the
                    // modifier only and HNPMultiplier 2, the calls pass 4 and 8.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 2 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band where the bandit and survivor layers use three pools each.
            groupToBuild.Add((170, 180), tempEntityGroup);
        }
        // 180-190
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralMed now leads at 120 (40 + 100 + 120 + 40 = 300).
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // The biome layer is still biomesMed 8 and tornadoes.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // Bandits narrow to two pools: 7 for banditsMedHigh and 5 for banditsHigh,
                        // 12 base. A setting of "300" passes 21 and 15.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors use the same 7 / 5 split.
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools are unchanged from 160-180.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer keeps the 2 / 4 split of 170-180.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 2 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The NPC base drops from 14 to 12 per side here while the sleeper total stays 300.
            groupToBuild.Add((180, 190), tempEntityGroup);
        }
        // 190-200
        {
            tempEntityGroup = new List<int>();
            // This is the last band with sleepersHigh, at 20 (20 + 80 + 140 + 60 = 300).
            AddEntityToGroupFromCount2(sleepersHigh, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesMed 8 again.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The 7 / 5 bandit split of 180-190 continues.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 160-170.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still plusLow 2 and plusMed 4.
                    AddEntityToGroup2(hordeNightPlusLow, ref tempEntityGroup, 2 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band where hordeNightPlusLow is added.
            groupToBuild.Add((190, 200), tempEntityGroup);
        }
        // 200-210
        {
            tempEntityGroup = new List<int>();
            // Only the three feral pools remain: 60 + 160 + 80 = 300.
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 160);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // This is the last band with biomesMed at 8. It rises to 10 in the next band.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The NPC counts match 180-200.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools still match 160-170.
                AddEntityToGroupFromCount2(hordeNightMedLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // plusLow is gone. The plus layer is now plusMed 4 and plusHigh 3, 7 units in
                    // total.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    // hordeNightPlusHigh first appears with 3 units. With turbo and HNPMultiplier
                    // 2, that is 18.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The plus weight rises from 6 to 7 units here.
            groupToBuild.Add((200, 210), tempEntityGroup);
        }
        // 210-220
        {
            tempEntityGroup = new List<int>();
            // sleepersRadiatedLow first appears with 20 (40 + 140 + 100 + 20 = 300).
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesMed goes up to 10, and biomesHigh joins with 6. This pairing holds through
                // 250-260.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 10);
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The bandit split reverses to favor the high pool: 5 banditsMedHigh and 7
                        // banditsHigh.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors reverse to 5 / 7 as well. At "50", they pass (int)2.5 = 2 and
                        // (int)3.5 = 3.
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools shift: hordeNightMedMed 4, MedHigh 3, and hordeNightHighLow
                // first appears with 2.
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still plusMed 4 and plusHigh 3.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The horde layer here totals 9 units of base weight and 7 units of plus weight.
            groupToBuild.Add((210, 220), tempEntityGroup);
        }
        // 220-230
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralMed and sleepersFeralHigh tie at 120 (20 + 120 + 120 + 40 = 300).
            AddEntityToGroupFromCount2(sleepersFeralLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // The biome layer is the same as in 210-220.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 10);
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // The bandit split is still 5 / 7.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 210-220.
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 3.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer in this band uses the same pools as 210-220; only the sleeper counts
            // differ.
            groupToBuild.Add((220, 230), tempEntityGroup);
        }
        // 230-240
        {
            tempEntityGroup = new List<int>();
            // sleepersFeralLow is gone, leaving 100 + 140 + 60 = 300.
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesMed 10 and biomesHigh 6.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 10);
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // This is the last band with banditsMedHigh and survivorsMedHigh.
                        AddEntityToGroupFromCount2(banditsMedHigh, ref tempEntityGroup, (int)(5 * finalBanditMulti));
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(7 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsMedHigh, ref tempEntityGroup, (int)(5 * finalSurvivorMulti));
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(7 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde layer is unchanged from 210-230.
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 3.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the third band in a row with the same horde and plus pools.
            groupToBuild.Add((230, 240), tempEntityGroup);
        }
        // 240-250
        {
            tempEntityGroup = new List<int>();
            // 80 + 140 + 80 = 300, and sleepersRadiatedLow catches up with sleepersFeralMed.
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // The biome layer is still biomesMed 10 and biomesHigh 6.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 10);
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        // From here on, bandits use only banditsHigh with 10 base. At "5" the
                        // factor 0.05 passes the > 0 check, but (int)0.5 sends a count of 0.
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        // Survivors likewise use only survivorsHigh with 10 base, through the last
                        // band.
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 210-220.
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 3.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The NPC layer from here to the last band never changes.
            groupToBuild.Add((240, 250), tempEntityGroup);
        }
        // 250-260
        {
            tempEntityGroup = new List<int>();
            // sleepersRadiatedMed first appears with 20 (60 + 120 + 100 + 20 = 300).
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // This is the last band with biomesMed.
                AddEntityToGroupFromCount2(biomesMed, ref tempEntityGroup, 10);
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools are unchanged from 210-250.
                AddEntityToGroupFromCount2(hordeNightMedMed, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer grows to 8 units, 4 each for plusMed and plusHigh.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    // With the modifier only and HNPMultiplier 3, both calls receive 12.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The plus weight is now 8 units, one more than in 200-250.
            groupToBuild.Add((250, 260), tempEntityGroup);
        }
        // 260-270
        {
            tempEntityGroup = new List<int>();
            // 40 + 100 + 120 + 40 = 300, and sleepersRadiatedLow leads.
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // biomesHigh alone takes 8 from here through 350-360.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools shift: hordeNightMedHigh 4, HighLow 3, and hordeNightHighMed
                // first appears with 2.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer keeps the even 4 / 4 split.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band where plusMed and plusHigh carry equal weight.
            groupToBuild.Add((260, 270), tempEntityGroup);
        }
        // 270-280
        {
            tempEntityGroup = new List<int>();
            // 20 + 80 + 140 + 60 = 300.
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesHigh 8 and tornadoes.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 260-270.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus layer tips toward plusHigh: 3 units med and 5 units high. With
                    // turbo and HNPMultiplier 1, that is 9 and 15.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The total plus weight stays at 8 units.
            groupToBuild.Add((270, 280), tempEntityGroup);
        }
        // 280-290
        {
            tempEntityGroup = new List<int>();
            // This is the last band with sleepersFeralMed, at 10 (10 + 60 + 150 + 80 = 300).
            AddEntityToGroupFromCount2(sleepersFeralMed, ref tempEntityGroup, 10);
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 150);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // The biome layer is unchanged.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools are the same as in 260-280.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still the 3 / 5 plus split.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The NPC layer is still banditsHigh and survivorsHigh only.
            groupToBuild.Add((280, 290), tempEntityGroup);
        }
        // 290-300
        {
            tempEntityGroup = new List<int>();
            // This is the last band with any feral pool: sleepersFeralHigh at 50 (50 + 150 + 100 =
            // 300).
            AddEntityToGroupFromCount2(sleepersFeralHigh, ref tempEntityGroup, 50);
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 150);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 100);
            if (buildBiomeGroup)
            {
                // biomesHigh 8.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 260-270.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 3 and 5.
                    AddEntityToGroup2(hordeNightPlusMed, ref tempEntityGroup, 3 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band where hordeNightPlusMed is added.
            groupToBuild.Add((290, 300), tempEntityGroup);
        }
        // 300-310
        {
            tempEntityGroup = new List<int>();
            // Only radiated pools remain, and sleepersRadiatedHigh first appears (40 + 140 + 120 =
            // 300).
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 120);
            if (buildBiomeGroup)
            {
                // The biome layer is the same as in 260-300.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools are unchanged from 260-300.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // plusMed is gone. The plus layer is now plusHigh 5 and plusVeryHigh 4, 9
                    // units in total.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    // hordeNightPlusVeryHigh first appears with 4 units. With turbo and
                    // HNPMultiplier 1, that is 12.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The plus weight rises from 8 to 9 units here.
            groupToBuild.Add((300, 310), tempEntityGroup);
        }
        // 310-320
        {
            tempEntityGroup = new List<int>();
            // 30 + 130 + 140 = 300, and sleepersRadiatedHigh now leads.
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 30);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 130);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 140);
            if (buildBiomeGroup)
            {
                // biomesHigh 8.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 260-270.
                AddEntityToGroupFromCount2(hordeNightMedHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 5 and 4.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band whose base horde layer includes hordeNightMedHigh.
            groupToBuild.Add((310, 320), tempEntityGroup);
        }
        // 320-330
        {
            tempEntityGroup = new List<int>();
            // 20 + 120 + 160 = 300.
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 160);
            if (buildBiomeGroup)
            {
                // The biome layer is unchanged.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools shift: hordeNightHighLow 4, HighMed 3, and hordeNightHighHigh
                // first appears with 2.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 5 and 4.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde layer is now made only of pools named High.
            groupToBuild.Add((320, 330), tempEntityGroup);
        }
        // 330-340
        {
            tempEntityGroup = new List<int>();
            // sleepersTaintedLow first appears with 20. The four counts sum to 330 (10 + 120 + 180
            // + 20), the highest total of any band.
            AddEntityToGroupFromCount2(sleepersRadiatedLow, ref tempEntityGroup, 10);
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 180);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesHigh 8.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 320-330.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still plusHigh 5 and plusVeryHigh 4.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band with sleepersRadiatedLow.
            groupToBuild.Add((330, 340), tempEntityGroup);
        }
        // 340-350
        {
            tempEntityGroup = new List<int>();
            // 100 + 160 + 40 = 300.
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 160);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // The biome layer is unchanged.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 320-330.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // This is the last band with the 5 / 4 plus split.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 5 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Apart from the sleeper counts, every layer repeats 330-340.
            groupToBuild.Add((340, 350), tempEntityGroup);
        }
        // 350-360
        {
            tempEntityGroup = new List<int>();
            // sleepersTaintedLow doubles to 80 (80 + 140 + 80 = 300).
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // This is the last band where biomesHigh is added alone at 8.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The base horde pools are unchanged from 320-350.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus weight grows to 10 units and tips further: 4 plusHigh and 6
                    // plusVeryHigh. With the modifier only and HNPMultiplier 2, that is 8 and 12.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The 4 / 6 plus split holds until 430-440.
            groupToBuild.Add((350, 360), tempEntityGroup);
        }
        // 360-370
        {
            tempEntityGroup = new List<int>();
            // sleepersTaintedLow ties sleepersRadiatedHigh at 120 (60 + 120 + 120 = 300).
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 120);
            if (buildBiomeGroup)
            {
                // biomesHigh rises to 12, and biomesVeryHigh joins with 6. This pairing holds
                // through 400-410.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 12);
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 320-330.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The biome layer here has the largest single biome count of any band, 12.
            groupToBuild.Add((360, 370), tempEntityGroup);
        }
        // 370-380
        {
            tempEntityGroup = new List<int>();
            // sleepersTaintedMed first appears with 20 (40 + 100 + 140 + 20 = 300).
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesHigh 12 and biomesVeryHigh 6.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 12);
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // This is the last band with the 320-380 horde layout.
                AddEntityToGroupFromCount2(hordeNightHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band whose sleeper counts sum to 300.
            groupToBuild.Add((370, 380), tempEntityGroup);
        }
        // 380-390
        {
            tempEntityGroup = new List<int>();
            // The sum drops to 280 (20 + 80 + 120 + 60). This is the last band with
            // sleepersRadiatedMed.
            AddEntityToGroupFromCount2(sleepersRadiatedMed, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // The biome layer is the same as in 360-380.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 12);
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer shifts, and hordeNightVeryHighLow first appears, with 4 units of
                // the multiplier.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2);
                // With a multiplier of 6, this pool receives 24.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde layer here mixes two High pools with one VeryHigh pool.
            groupToBuild.Add((380, 390), tempEntityGroup);
        }
        // 390-400
        {
            tempEntityGroup = new List<int>();
            // The sum falls to 240 (60 + 100 + 80), with no radiated pool other than
            // sleepersRadiatedHigh.
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesHigh 12 and biomesVeryHigh 6.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 12);
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools are hordeNightHighMed 3, HighHigh 2 and VeryHighLow 4, 9 units
                // in total. A multiplier of 2 gives 6, 4 and 8.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The sleeper and biome counts of this band are repeated exactly in 400-410.
            groupToBuild.Add((390, 400), tempEntityGroup);
        }
        // 400-410
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 390-400.
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // This is the last band with biomesHigh.
                AddEntityToGroupFromCount2(biomesHigh, ref tempEntityGroup, 12);
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 6);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer is identical to 390-400.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer in this band matches 390-400, so the two lists differ only in order
            // after shuffling.
            groupToBuild.Add((400, 410), tempEntityGroup);
        }
        // 410-420
        {
            tempEntityGroup = new List<int>();
            // The sum is 260 (40 + 120 + 100).
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 100);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh alone takes 8 from here to the last band.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 390-410.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // The plus counts are still 4 and 6.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The NPC, tornado and biome layers stay fixed from here to the end.
            groupToBuild.Add((410, 420), tempEntityGroup);
        }
        // 420-430
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 410-420.
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 100);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 390-410.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // This is the last band with hordeNightPlusHigh.
                    AddEntityToGroup2(hordeNightPlusHigh, ref tempEntityGroup, 4 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 6 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This band repeats 410-420 in every layer.
            groupToBuild.Add((420, 430), tempEntityGroup);
        }
        // 430-440
        {
            tempEntityGroup = new List<int>();
            // The sum drops to 240 (20 + 100 + 120).
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 120);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 390-410.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // From here to the last band, the plus layer is a single plusVeryHigh call
                    // with 9 units. With HNPMultiplier 2, that is 18 with the modifier only and 54
                    // with turbo.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Total plus weight drops from 10 units to 9 here.
            groupToBuild.Add((430, 440), tempEntityGroup);
        }
        // 440-450
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 430-440.
            AddEntityToGroupFromCount2(sleepersRadiatedHigh, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 120);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer matches 430-440.
                AddEntityToGroupFromCount2(hordeNightHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This is the last band with sleepersRadiatedHigh.
            groupToBuild.Add((440, 450), tempEntityGroup);
        }
        // 450-460
        {
            tempEntityGroup = new List<int>();
            // Radiated pools are gone, and sleepersTaintedHigh first appears with 20 (80 + 140 +
            // 20 = 240).
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layout is now hordeNightHighHigh 2, VeryHighLow 4, and
                // hordeNightVeryHighMed appearing with 3.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                // With HNMultiplier 1 and turbo, this pool receives 9.
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The sleeper layer is made only of tainted pools from here to the end.
            groupToBuild.Add((450, 460), tempEntityGroup);
        }
        // 460-470
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 450-460.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 140);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 20);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2);
                // hordeNightVeryHighLow and VeryHighMed keep 4 and 3 units of the multiplier.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The horde pools are the same ones as in 450-460.
            groupToBuild.Add((460, 470), tempEntityGroup);
        }
        // 470-480
        {
            tempEntityGroup = new List<int>();
            // The sum drops to 220 (60 + 120 + 40), and sleepersTaintedHigh doubles to 40.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 450-460, with a weight of 9 units. A multiplier of 4 gives
                // 8, 16 and 12.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The sleeper counts are repeated in 480-490.
            groupToBuild.Add((470, 480), tempEntityGroup);
        }
        // 480-490
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 470-480.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 60);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 120);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 40);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer is identical to 470-480.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 470-480.
            groupToBuild.Add((480, 490), tempEntityGroup);
        }
        // 490-500
        {
            tempEntityGroup = new List<int>();
            // The sum drops to 200 (40 + 100 + 60).
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 450-460.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The sleeper counts are repeated in 500-510.
            groupToBuild.Add((490, 500), tempEntityGroup);
        }
        // 500-510
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are identical to 490-500.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 40);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 100);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 60);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 450-460.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 490-500.
            groupToBuild.Add((500, 510), tempEntityGroup);
        }
        // 510-520
        {
            tempEntityGroup = new List<int>();
            // The sum reaches its lowest value, 180 (20 + 80 + 80), and stays there through the
            // last band.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 450-460.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // From this band on, the sleeper counts never change again.
            groupToBuild.Add((510, 520), tempEntityGroup);
        }
        // 520-530
        {
            tempEntityGroup = new List<int>();
            // 20 + 80 + 80, as in 510-520.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // This is the last band, before 570-580, that uses hordeNightHighHigh.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // This band repeats 510-520 in every layer.
            groupToBuild.Add((520, 530), tempEntityGroup);
        }
        // 530-540
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer now uses only VeryHigh pools: Low 4, Med 3, and
                // hordeNightVeryHighHigh first with 2.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                // With a multiplier of 6, hordeNightVeryHighHigh receives 12.
                AddEntityToGroupFromCount2(hordeNightVeryHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The base horde weight is still 9 units in total.
            groupToBuild.Add((530, 540), tempEntityGroup);
        }
        // 540-550
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools match 530-540.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 530-540.
            groupToBuild.Add((540, 550), tempEntityGroup);
        }
        // 550-560
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 530-540.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 530-540.
            groupToBuild.Add((550, 560), tempEntityGroup);
        }
        // 560-570
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde pools still match 530-540.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 530-540.
            groupToBuild.Add((560, 570), tempEntityGroup);
        }
        // 570-580
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer uses hordeNightHighHigh, VeryHighLow and VeryHighMed, with 2, 4
                // and 3 units of the multiplier.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // The horde pools here are the same ones used in 450-530.
            groupToBuild.Add((570, 580), tempEntityGroup);
        }
        // 580-590
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The horde layer matches 570-580.
                AddEntityToGroupFromCount2(hordeNightHighHigh, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 4 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            RandomizeList<int>(tempEntityGroup);
            // Every layer matches 570-580.
            groupToBuild.Add((580, 590), tempEntityGroup);
        }
        // 590-9999
        {
            tempEntityGroup = new List<int>();
            // The sleeper counts are unchanged at 180.
            AddEntityToGroupFromCount2(sleepersTaintedLow, ref tempEntityGroup, 20);
            AddEntityToGroupFromCount2(sleepersTaintedMed, ref tempEntityGroup, 80);
            AddEntityToGroupFromCount2(sleepersTaintedHigh, ref tempEntityGroup, 80);
            if (buildBiomeGroup)
            {
                // biomesVeryHigh 8, the same biome and NPC layer as every band from 410-420 on.
                AddEntityToGroupFromCount2(biomesVeryHigh, ref tempEntityGroup, 8);
                AddEntityToGroupFromCount2(tornadosLow, ref tempEntityGroup, (int)(4 * finalTornadoMulti));
                if (includeNPCs)
                {
                    if (finalBanditMulti > 0)
                    {
                        AddEntityToGroupFromCount2(banditsHigh, ref tempEntityGroup, (int)(10 * finalBanditMulti));
                    }
                    if (finalSurvivorMulti > 0)
                    {
                        AddEntityToGroupFromCount2(survivorsHigh, ref tempEntityGroup, (int)(10 * finalSurvivorMulti));
                    }
                }
            }
            if (buildBloodMoonGroup)
            {
                // The weights reverse across the VeryHigh pools: 2 units Low, 3 Med and 4 High. A
                // multiplier of 6 gives 12, 18 and 24.
                AddEntityToGroupFromCount2(hordeNightVeryHighLow, ref tempEntityGroup, 2 * finalHordeNightMulti);
                AddEntityToGroupFromCount2(hordeNightVeryHighMed, ref tempEntityGroup, 3 * finalHordeNightMulti);
                // hordeNightVeryHighHigh gets its largest share here, 4 units against 2 in
                // 530-570.
                AddEntityToGroupFromCount2(hordeNightVeryHighHigh, ref tempEntityGroup, 4 * finalHordeNightMulti);
                if (hordeNightModifier)
                {
                    // Still 9 units of plusVeryHigh, as in every band from 430-440 up.
                    AddEntityToGroup2(hordeNightPlusVeryHigh, ref tempEntityGroup, 9 * finalHordeNightPlusMulti, radiatedTaintedChance, triggerHTLevelsMedManual, triggerHTLevelsHighManual);
                }
            }
            // The last list is shuffled just like the others before it is stored.
            RandomizeList<int>(tempEntityGroup);
            // This is the widest key. Its upper value is 9999 rather than 600, and no band is
            // added above it.
            groupToBuild.Add((590, 9999), tempEntityGroup);
        }
    }

    #endregion
}
#endregion
