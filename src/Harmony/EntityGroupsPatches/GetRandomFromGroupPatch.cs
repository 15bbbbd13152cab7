/*
 * Replaces EntityGroups.GetRandomFromGroup for most hostile spawns. It identifies the calling
 * spawn source from the names of stack frames 3 and 4, then draws an entity class id from the
 * mod's gamestage-bucketed tables instead of from the named group. Each source branch picks its
 * gamestage, scales it by customGamestageMultiplier as a percent, looks up a (floor, ceiling)
 * bucket, and makes up to 250 random draws. A draw is rejected if it repeats lastClassId or its
 * class is excluded by a custom option string. On success the method writes __result and
 * lastClassId and returns false. On a miss, an unmatched caller or an animal group, it returns
 * true so the game's own selection runs.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Harmony.EntityGroupsPatches
{
    // Sleepper and Wandering Horde
    [HarmonyPatch(typeof(EntityGroups))]
    [HarmonyPatch("GetRandomFromGroup")]
    public class GetRandomFromGroupPatch
    {
        public static bool Prefix(EntityGroups __instance, ref int __result, string _sEntityGroupName, ref int lastClassId, GameRandom random = null)
        {
            // The method and type names of frames 3 and 4 are lower-cased and searched for
            // spawn-source names, and that alone picks the branch below. Renaming a calling class,
            // or changing how many frames lie between it and this prefix, moves its calls to
            // another branch or to the game's selection.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            System.Reflection.MethodBase methodBase = stackTrace.GetFrame(4).GetMethod();
            String methodName = methodBase.Name;
            String type = methodBase.ReflectedType.Name;
            String curBaseMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;

            System.Reflection.MethodBase methodBase2 = stackTrace.GetFrame(3).GetMethod();
            String methodNameFrame3 = methodBase2.Name;
            String typeFrame3 = methodBase2.ReflectedType.Name;
            System.Type methodBaseType = methodBase2.ReflectedType;

            System.Type declaringType = null;
            String parentTypeName = "";
            // When the frame-3 type's name contains ">d__", the name of the type it is nested in
            // is kept in parentTypeName. Only the quest branch matches on that name.
            if (methodBaseType.Name.Contains(">d__"))
            {
                declaringType = methodBaseType.DeclaringType;
                parentTypeName = declaringType.Name;
            }



            String customDemos = RebirthVariables.customDemos;
            String customKamikaze = RebirthVariables.customKamikaze;
            String customSeekers = RebirthVariables.customSeekers;
            String customTornados = RebirthVariables.customTornados;
            String lowerSEntityGroupName = _sEntityGroupName.ToLower();

            // don't fix animal or vulture spawns
            bool isSleeper = (false || type.ToLower().Contains("sleepervolume") || type.ToLower().Contains("updatespawnpatch") ||
                methodName.ToLower().Contains("sleepervolume")|| methodName.ToLower().Contains("updatespawnpatch")
                || typeFrame3.ToLower().Contains("sleepervolume") || typeFrame3.ToLower().Contains("updatespawnpatch") 
                || methodNameFrame3.ToLower().Contains("sleepervolume") || methodNameFrame3.ToLower().Contains("updatespawnpatch"));

            // Groups named for animals, vultures, grace, wild game or zombiedemolition are left to
            // the game. The one exception is a sleeper call whose group name also contains snake,
            // boar or chicken, which continues to the branches below.
            if (lowerSEntityGroupName.Contains("animal") || lowerSEntityGroupName.Contains("vulture") || lowerSEntityGroupName.Contains("dog") || lowerSEntityGroupName.Contains("bear")
                || lowerSEntityGroupName.Contains("wolf") || lowerSEntityGroupName.Contains("snake") || lowerSEntityGroupName.Contains("boar") || lowerSEntityGroupName.Contains("grace")
                || lowerSEntityGroupName.Contains("wildgame") || lowerSEntityGroupName.Contains("zombiedemolition"))
            {
                // wandering hordes snake/boar fix
                if (!isSleeper || !(lowerSEntityGroupName.Contains("snake") || lowerSEntityGroupName.Contains("boar") || lowerSEntityGroupName.Contains("chicken")))
                {
                    return true;
                }
                
            }

            
            
            int gamestage = 0;
            // The option holds a percentage. For example, "150" gives 1.5, so a gamestage of 80
            // becomes 120 before the bucket lookup.
            float multiplier = float.Parse(RebirthVariables.customGamestageMultiplier) / 100f;
        
            //-Biome Spawns
            if (type.ToLower().Contains("spawnmanagerbiomes") || methodName.ToLower().Contains("spawnmanagerbiomes") || typeFrame3.ToLower().Contains("spawnmanagerbiomes") || methodNameFrame3.ToLower().Contains("spawnmanagerbiomes"))
            {
                // Biome spawns use biomeGameStage and the biomeGroups table. Unlike the other
                // tables' filters, the crawler and animal-tag rejections do not apply here.
                gamestage = (int)(RebirthVariables.biomeGameStage * multiplier);
                // If every try below is rejected, the game's own selection runs instead.
                __result = 0;
                (int, int) gsFloorAndCeiling;
                // ScenarioSkip pins the bucket key to (1, 1). Otherwise
                // GetGamestageFloorAndCeiling maps the scaled gamestage to a key of the same table
                // that TryGetValue reads next; other branches repeat this step.
                if (RebirthUtilities.ScenarioSkip())
                {
                    gsFloorAndCeiling = (1, 1);
                } else
                {
                    gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.biomeGroups);
                }

                if (RebirthUtilities.biomeGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))

                {
                    int loopCount = -1;


                    // At most 250 random draws. If every draw is rejected, for example a one-entry
                    // list whose only id equals lastClassId, the game's own selection runs.
                    for (int i = 0; i < 250; i++)
                    {
                        int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                        // lastClassId is passed by ref, so rejecting it prevents the same class
                        // twice in a row for that caller, and each accepted draw updates it.
                        if (groupEntries[randomSelection] == lastClassId)
                        {
                            continue;
                        }

                        if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                        {
                            if (customKamikaze == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                        {
                            if (customDemos == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                        {
                            // In biome spawns a tornado is kept only when customTornados is
                            // "biomesonly" or "always".
                            if (customTornados != "biomesonly" && customTornados != "always")
                            {
                                continue;
                            }
                        }




                        lastClassId = groupEntries[randomSelection];
                        __result = groupEntries[randomSelection];
                        loopCount = i;
                        break;
                    }

                    // loopCount keeps the index of the accepted draw, so it stays -1 only when all
                    // 250 draws were rejected, and returning true then runs the game's method.
                    return loopCount < 0;
                }
                else
                {
                    return true;
                }

            }
            // basebuilding actions
            else if (type.ToLower().Contains("baseaction") && typeFrame3.ToLower().Contains("actionbasespawn"))
            {
                try
                {
                    // Base-building spawns carry their gamestage as the integer inside the group
                    // name. If it cannot be read, the request is logged and handed to the game.
                    gamestage = RebirthUtilities.GetIntegerFromString(_sEntityGroupName);
                }
                catch (Exception e)
                {
                    Log.Out("EntityGroupsPatches-GetRandomFromGroup BASEACTION CANNOT GET GAMESTAGE _sEntityGroupName: " + _sEntityGroupName);
                    return true;
                }
                gamestage = (int)(gamestage * multiplier);
                __result = 0;
                (int, int) gsFloorAndCeiling;
                if (RebirthUtilities.ScenarioSkip())
                {
                    gsFloorAndCeiling = (1, 1);
                }
                else
                {
                    gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.generalGroups);
                }
                
                if (RebirthUtilities.generalGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))

                {
                    for (int i = 0; i < 250; i++)
                    {
                        int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                        if (groupEntries[randomSelection] == lastClassId)
                        {
                            continue;
                        }

                        // Checks are chained, so a name matched by an earlier test, such as a
                        // kamikaze, never reaches the animal-tag test. Crawlers, tornados and
                        // animal-tagged classes are always rejected in this branch.
                        if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zombiestevecrawler"))
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                        {
                            if (customKamikaze == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                        {
                            if (customDemos == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClass(groupEntries[randomSelection]).Tags.Test_AllSet(FastTags<TagGroup.Global>.Parse("animal")))
                        {
                            continue;
                        }

                        lastClassId = groupEntries[randomSelection];
                        __result = groupEntries[randomSelection];
                        break;

                    }

                    // __result was set to 0 before the loop and is written only on an accepted
                    // draw, so a value of 0 hands the request to the game.
                    return __result == 0;
                }
                else
                {
                    return true;
                }

            }
            //-questactionspawngsenemy.cs
            else if (parentTypeName.ToLower() == "questactionspawngsenemy")
            {
                // Quest spawns use the shared gameStage with the generalGroups table. They apply
                // the same rejections as base-building spawns.
                gamestage = (int)(RebirthVariables.gameStage * multiplier);
                __result = 0;
                (int, int) gsFloorAndCeiling;
                if (RebirthUtilities.ScenarioSkip())
                {
                    gsFloorAndCeiling = (1, 1);
                }
                else
                {
                    gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.generalGroups);
                }


                if (RebirthUtilities.generalGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))
                {
                    for (int i = 0; i < 250; i++)
                    {
                        int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                        if (groupEntries[randomSelection] == lastClassId)
                        {
                            continue;
                        }

                        if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zombiestevecrawler"))
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                        {
                            if (customKamikaze == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                        {
                            if (customDemos == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClass(groupEntries[randomSelection]).Tags.Test_AllSet(FastTags<TagGroup.Global>.Parse("animal")))
                        {
                            continue;
                        }



                        lastClassId = groupEntries[randomSelection];
                        __result = groupEntries[randomSelection];
                        break;

                    }

                    return __result == 0;
                }
                else
                {
                    return true;
                }

            }
            // Wandering Hordes
            else if (type.ToLower().Contains("aiwanderinghordespawner") || methodName.ToLower().Contains("aiwanderinghordespawner") || typeFrame3.ToLower().Contains("aiwanderinghordespawner") || methodNameFrame3.ToLower().Contains("aiwanderinghordespawner"))
            {
                // Wandering hordes use wanderingHordeGameStage with the generalGroups table. They
                // apply the same rejections as base-building spawns.
                gamestage = (int)(RebirthVariables.wanderingHordeGameStage * multiplier);
                __result = 0;
                (int, int) gsFloorAndCeiling;
                if (RebirthUtilities.ScenarioSkip())
                {
                    gsFloorAndCeiling = (1, 1);
                }
                else
                {
                    gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.generalGroups);
                }


                if (RebirthUtilities.generalGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))
                {
                    for (int i = 0; i < 250; i++)
                    {
                        int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                        if (groupEntries[randomSelection] == lastClassId)
                        {
                            continue;
                        }

                        if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zombiestevecrawler"))
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                        {
                            if (customKamikaze == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                        {
                            if (customDemos == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                        {
                            continue;
                        }
                        else if (EntityClass.GetEntityClass(groupEntries[randomSelection]).Tags.Test_AllSet(FastTags<TagGroup.Global>.Parse("animal")))
                        {
                            continue;
                        }

                        lastClassId = groupEntries[randomSelection];
                        __result = groupEntries[randomSelection];
                        break;

                    }

                    return __result == 0;
                }
                else
                {
                    return true;
                }
            }
            // BloodMoons/FH
            else
            if ((type.ToLower().Contains("aidirectorbloodmoonparty") || methodName.ToLower().Contains("aidirectorbloodmoonparty") || typeFrame3.ToLower().Contains("aidirectorbloodmoonparty") || methodNameFrame3.ToLower().Contains("aidirectorbloodmoonparty")))
            {

                // Only group names containing feralhordestagegs are handled here. Other names in
                // this branch fall through to the final return true.
                if (_sEntityGroupName.ToLower().Contains("feralhordestagegs"))
                {
                    try
                    {
                        // The prefix is removed and the rest parsed as the gamestage; for example,
                        // "feralHordeStageGS120" gives 120. A parse failure is logged and handed
                        // to the game.
                        gamestage = int.Parse(_sEntityGroupName.Replace("feralHordeStageGS",""));
                        
                    }
                    catch (Exception e)
                    {
                        Log.Out("EntityGroupsPatches-GetRandomFromGroup CANNOT GET GAMESTAGE _sEntityGroupName: " + _sEntityGroupName);
                        return true;
                    }
                    __result = 0;

                    gamestage = (int)(gamestage * multiplier);

                    (int, int) gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.bloodMoonGroups);
                    bool hordeNight = RebirthUtilities.IsHordeNight();

                    // This branch has no ScenarioSkip step: the bucket key always comes from the
                    // scaled gamestage in the bloodMoonGroups table.
                    if (RebirthUtilities.bloodMoonGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))
                    {

                        int loopCount = -1;

                        for (int i = 0; i < 250; i++)
                        {
                            int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                            if (groupEntries[randomSelection] == lastClassId)
                            {
                                continue;
                            }


                            if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zombiestevecrawler"))
                            {
                                continue;
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                            {
                                // Kamikaze is rejected for "ttnothordenight", "ttnothordenightpoi"
                                // and "never". Seekers are rejected for "ttnothordenight" and
                                // "never". A tornado is kept only for "hordenightonly" or
                                // "always".
                                if (customKamikaze == "ttnothordenight" || customKamikaze == "ttnothordenightpoi" || customKamikaze == "never")
                                {
                                    continue;
                                }
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexseeker"))
                            {
                                if (customSeekers == "ttnothordenight" || customSeekers == "never")
                                {
                                    continue;
                                }
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                            {
                                if (customDemos == "never")
                                {
                                    continue;
                                }
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                            {
                                if (customTornados != "hordenightonly" && customTornados != "always")
                                {
                                    continue;
                                }
                            }




                            lastClassId = groupEntries[randomSelection];
                            __result = groupEntries[randomSelection];
                            loopCount = i;
                            break;

                        }

                        return loopCount < 0;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            // Scouts
            if ((type.ToLower().Contains("aihordespawner") || methodName.ToLower().Contains("aihordespawner") || typeFrame3.ToLower().Contains("aihordespawner") || methodNameFrame3.ToLower().Contains("aihordespawner")))
            {

                // Scout hordes are handled only for names containing scouthordestagegs; any other
                // name goes to the game. A parse failure here returns true without logging.
                if (_sEntityGroupName.ToLower().Contains("scouthordestagegs"))
                {

                    try
                    {
                        // For example, "scoutHordeStageGS60" gives 60 before scaling.
                        gamestage = int.Parse(_sEntityGroupName.Replace("scoutHordeStageGS", ""));
                    }
                    catch (Exception e)
                    {
                        return true;
                    }
                    __result = 0;

                    gamestage = (int)(gamestage * multiplier);
                    (int, int) gsFloorAndCeiling;
                    if (RebirthUtilities.ScenarioSkip())
                    {
                        gsFloorAndCeiling = (1, 1);
                    }
                    else
                    {
                        gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.generalGroups);
                    }
                    
                    bool hordeNight = RebirthUtilities.IsHordeNight();


                    if (RebirthUtilities.generalGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))
                    {

                        int loopCount = -1;

                        for (int i = 0; i < 250; i++)
                        {
                            int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                            if (groupEntries[randomSelection] == lastClassId)
                            {
                                continue;
                            }


                            // Scouts reject crawlers and tornados outright but have no animal-tag
                            // check.
                            if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zombiestevecrawler"))
                            {
                                continue;
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                            {
                                if (customKamikaze == "never")
                                {
                                    continue;
                                }
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                            {
                                if (customDemos == "never")
                                {
                                    continue;
                                }
                            }
                            else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                            {
                                continue;
                            }


                            lastClassId = groupEntries[randomSelection];
                            __result = groupEntries[randomSelection];
                            loopCount = i;
                            break;

                        }

                        return loopCount < 0;
                    }
                    else
                    {
                        return true;
                    }
                } else
                {
                    return true;
                }

            }

            // Sleepers

            else
            if (type.ToLower().Contains("sleepervolume") || type.ToLower().Contains("updatespawnpatch") || methodName.ToLower().Contains("sleepervolume") || methodName.ToLower().Contains("updatespawnpatch")
                || typeFrame3.ToLower().Contains("sleepervolume") || typeFrame3.ToLower().Contains("updatespawnpatch") || methodNameFrame3.ToLower().Contains("sleepervolume") || methodNameFrame3.ToLower().Contains("updatespawnpatch"))

            {
                
                    // Sleeper calls are reached only when no earlier branch matched the same stack
                    // names. They use the shared gameStage with the generalGroups table.
                    __result = 0;

                gamestage = RebirthVariables.gameStage;
                gamestage = (int)(gamestage * multiplier);
                (int, int) gsFloorAndCeiling;
                if (RebirthUtilities.ScenarioSkip())
                {
                    gsFloorAndCeiling = (1, 1);
                }
                else
                {
                    gsFloorAndCeiling = RebirthUtilities.GetGamestageFloorAndCeiling(gamestage, RebirthUtilities.generalGroups);
                }
                
                bool hordeNight = RebirthUtilities.IsHordeNight();
                
                if (RebirthUtilities.generalGroups.TryGetValue(gsFloorAndCeiling, out List<int> groupEntries))
                {
                    
                    int loopCount = -1;

                    for (int i = 0; i < 250; i++)
                    {
                        int randomSelection = GameManager.Instance.World.GetGameRandom().RandomRange(0, groupEntries.Count - 1);
                        if (groupEntries[randomSelection] == lastClassId)
                        {
                            continue;
                        }

                        if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower().Contains("zalrodexkamikaze"))
                        {
                            // On horde night kamikaze is dropped for "nothordenight"; kamikaze is
                            // dropped inside POIs for "notpoi",
                            // "nothordenightpoi" and "never".
                            if ((hordeNight && customKamikaze == "nothordenight") || customKamikaze == "notpoi" || customKamikaze == "nothordenightpoi" || customKamikaze == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zombiedemolition")
                        {
                            // Demolition zombies are dropped for "nothordenight" only on horde
                            // night, and for "never" at any time.
                            if ((hordeNight && customDemos == "nothordenight") || customDemos == "never")
                            {
                                continue;
                            }
                        }
                        else if (EntityClass.GetEntityClassName(groupEntries[randomSelection]).ToLower() == "zalrodexwindtornado")
                        {
                            // Tornados are never picked for sleepers.
                            continue;
                        }




                        lastClassId = groupEntries[randomSelection];
                        __result = groupEntries[randomSelection];
                        loopCount = i;
                        break;

                    }

                    return loopCount < 0;
                }
                else
                {
                    return true;
                }
            }
            // Callers matched by no branch get the game's own selection.
            return true;
        }


    }
}
