/*
 * Runs before the game's own per-frame update for the local player and, while that player is
 * spawned, alive, not spectating and in survival mode, drives a set of throttled checks: purge
 * progress and supply drops, the displayed gamestage, heat-map values and model-layer logging,
 * walkman volume flags, crafting, companion cleanup, biome, shared variables, party auras, and
 * random seeker, bandit and zombie spawn events. Most checks compare Time.time with a timestamp
 * kept in static RebirthVariables fields or in the player's buff custom variables, and rewrite
 * that timestamp when they fire. On a host or in single player the work is done locally, while a
 * client sends a net package to the server instead. Counters such as $numSupplyDrops,
 * $ZalroDexNumEvents and $ZalroDexEventTotalCooldown carry state from one frame's checks to later
 * frames. The prefix returns true on every path, so the game's own OnUpdateLive runs after it
 * every frame.
 */
using Audio;
using InControl;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Challenges;
using Platform;
using GamePath;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;
using Harmony;
using HarmonyLib;

namespace Harmony.EntityPlayerLocalPatches
{
    /// <summary>
    /// Harmony finds the target method by the string "OnUpdateLive" on EntityPlayerLocal, so the
    /// string has to match the game's method name exactly for this prefix to be attached.
    /// </summary>
    [HarmonyLib.HarmonyPatch(typeof(EntityPlayerLocal))]
    [HarmonyLib.HarmonyPatch("OnUpdateLive")]
    public class OnUpdateLivePatch
    {
        /// <summary>
        /// The parameter has to be named __instance for Harmony to pass in the patched player
        /// object. Returning true from a Harmony prefix lets the original method run afterwards,
        /// and this method returns nothing else.
        /// </summary>
        public static bool Prefix(EntityPlayerLocal __instance)
        {
            // A dead or not yet spawned player skips every check and none of the shared timestamps
            // move. On the first frame the player is alive again, each check whose stored
            // timestamp is older than its interval fires at once.
            if (__instance.IsSpawned() && __instance.IsAlive() == true)
            {
                // A spectator gets only the game's own update. Returning true here still runs the
                // original method.
                if (__instance.IsSpectator == true)
                    return true;

                // The check is on the survival game-mode stat only, so any game without that stat
                // set skips all of the work below.
                if(GameStats.GetBool(EnumGameStats.GameModeSurvival) == false)    //No need to add scripts in Creative. Save resources. 
                    return true;

                // This flag is set while the player rides or is attached to another entity. It
                // then turns off the purge drop and purge POI work, the model-layer, walkman,
                // crafting, companion and horde-night seeker checks, and the zombie spawn path.
                // The gamestage, biome, variables and aura checks do not read it. In the
                // seeker/bandit entity block it only limits the test path.
                bool useStaticObjectCheck = false;
                if (__instance.AttachedToEntity != null)    //Do not update the player if he is attached to another entity. Save resources.
                    useStaticObjectCheck = true;

                // Each interval is in seconds of Time.time and is compared with a timestamp that
                // is rewritten when the check fires. A check therefore runs at most once per
                // interval however many frames pass. For example, with the 3-second purge tick, a
                // last check at 97.2 and Time.time at 100.4, the gap is 3.2 > 3, so the check
                // fires and the stamp becomes 100.4.
                float auraCheckTick = 30f;
                // The shared-variables coroutine further down starts at most once every 60
                // seconds.
                float variablesCheckTick = 60f;
                float biomeCheckTick = 3f;
                // The gamestage label refreshes every 1.25 seconds, fast enough to follow the
                // player walking into and out of a POI.
                float gamestageCheckTick = 1.25f;
                float purgeProgressCheckTick = 3f;
                float modelLayerCheckTick = 1f;
                // The walkman flags are only re-evaluated every 10 seconds, so a change of music
                // mode can take up to that long to show in the $volumeN_FR vars.
                float walkmanCheckTick = 10f;
                float craftingCheckTick = 2f;
                float companionsCheckTick = 5f;
                // The scenario/purge POI block and the model-layer block each run about once a
                // second.
                float scenarioCheckTick = 1f;

                //
                //  Check globalVariablesCheck
                //
                if(RebirthUtilities.ScenarioSkip() == true)
                {
                    // This runs only when ScenarioSkip() is true, which is the opposite of the
                    // spawn-event checks below. It fires when the random-weapon interval has
                    // passed or while randomWeaponInitiated is still false. This method never sets
                    // randomWeaponInitiated, so while it stays false the refresh repeats every
                    // frame.
                    if (Time.time - RebirthVariables.randomWeaponUpdateCheck > RebirthVariables.randomWeaponUpdateTick || RebirthVariables.randomWeaponInitiated == false)
                    {
                        // The stamp is written before the refresh, so the next interval counts
                        // from the moment this refresh starts.
                        RebirthVariables.randomWeaponUpdateCheck = Time.time;

                        RebirthUtilities.RefreshRandomWeapons(__instance);
                        // This method sets refreshRandomWeapons to true after each refresh and
                        // never clears it.
                        RebirthVariables.refreshRandomWeapons = true;
                    }
                }

                //
                //  Check purge display time
                //
                if(RebirthVariables.purgeDisplay == true)
                {
                    scenarioCheckTick = 1f;
                }

                //
                //  Check for Purge PlayerAirDrops
                //
                if(RebirthVariables.customScenario == "purge")
                {
                    // Purge supply drops are handled at most once every 3 seconds, and only in the
                    // "purge" scenario. The stamp is written even when the inner on-foot test
                    // fails, so frames spent attached or flying still use up the interval.
                    if(Time.time - RebirthVariables.purgeProgressCheck > purgeProgressCheckTick)
                    {
                        RebirthVariables.purgeProgressCheck = Time.time;

                        // Both the supply-drop spending and the CheckPurgeProgress coroutine need
                        // the player on foot and not in fly mode.
                        if (useStaticObjectCheck == false && __instance.IsFlyMode.Value == false)
                        {
                            // $numSupplyDrops is the pending-drop counter that the kill-redemption
                            // loop in the POI block adds to. At most one drop is spent per
                            // 3-second tick, so three pending drops need at least three ticks
                            // (about 9 seconds) to deliver.
                            float numSupplyDrops = __instance.Buffs.GetCustomVar("$numSupplyDrops");
                            if (numSupplyDrops > 0)
                            {
                                //Singleplayer || Host
                                if ((SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer == true && GameManager.IsDedicatedServer == false) || SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer == true)
                                {
                                    // skipSupplyDrops is cleared only around the SpawnAirDrop call
                                    // and set back to true right after it, so it reads false only
                                    // while this single spawn request runs.
                                    RebirthVariables.skipSupplyDrops = false;
                                    // Only a true result spends a pending drop. On false, the
                                    // counter, the total and the messages are all left alone, and
                                    // the next tick tries again with the same count.
                                    bool spawn = GameManager.Instance.World.aiDirector.GetComponent<AIDirectorAirDropComponent>().SpawnAirDrop();
                                    RebirthVariables.skipSupplyDrops = true;
                                    if (spawn == true)
                                    {
                                        // The player's position at the moment of the drop is
                                        // copied into a new Vector3 and appended to
                                        // playerAirDrops.
                                        RebirthVariables.playerAirDrops.Add(new Vector3(__instance.position.x, __instance.position.y, __instance.position.z));

                                        // A float counter of 1 becomes 0 here. The clamp keeps the
                                        // stored value from ever going negative.
                                        numSupplyDrops -= 1f;
                                        if (numSupplyDrops < 0f)
                                            numSupplyDrops = 0f;

                                        // $numTotalSupplyDrops counts delivered drops. The info
                                        // message below goes out only while this total is still 0,
                                        // which means on the first drop only, because the total is
                                        // raised right after.
                                        float numTotalSupplyDrops = __instance.Buffs.GetCustomVar("$numTotalSupplyDrops");
                                        if (numTotalSupplyDrops == 0f)
                                        {
                                            // With one or more enemies around, the info is given
                                            // as an item put into the player's bag. Otherwise it
                                            // is sent through the info_purge_suppliesupdate game
                                            // event. The custom var with the item's name is set to
                                            // 1 in both cases.
                                            if (RebirthUtilities.EnnemiesAround(__instance) > 0)
                                                RebirthUtilities.addToPlayerBag(ItemClass.GetItem("ZalroDexInfo_Purge3SuppliesUpdate"), __instance);
                                            else 
                                                GameEventManager.Current.HandleAction("info_purge_suppliesupdate", __instance, __instance, false, "");

                                            __instance.Buffs.SetCustomVar("ZalroDexInfo_Purge3SuppliesUpdate", 1f);
                                        }
                                        // The total is raised after the first-drop test on
                                        // purpose. Moving this line above the test would stop the
                                        // message from ever being sent.
                                        numTotalSupplyDrops++;

                                        // Both counters are written back only on a successful
                                        // spawn, so a failed spawn leaves the stored values
                                        // exactly as they were.
                                        __instance.Buffs.SetCustomVar("$numTotalSupplyDrops", numTotalSupplyDrops);
                                        __instance.Buffs.SetCustomVar("$numSupplyDrops", numSupplyDrops);

                                        // The sound and the tooltip play only for a drop that
                                        // actually spawned.
                                        Manager.PlayInsidePlayerHead("purge_airdrop", -1, 0f, false, false);

                                        GameManager.ShowTooltip(__instance, "[936fbf]PURGE[-] OBJECTIVE REACHED. ADDITIONAL [bfbc7a]SUPPLIES[-] ARE ON THE WAY");
                                    }

                                }
                                else
                                {
                                    // A client only sends the player's entityId to the server and
                                    // changes no counters here. Any drop spending for it happens
                                    // outside this method.
                                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageCheckPurgeSupplyDrops>().Setup(__instance.entityId), false);
                                }
                            }

                            // This coroutine starts on every purge tick while the player is on
                            // foot, whether or not drops are pending. A new coroutine is started
                            // each time, about every 3 seconds.
                            GameManager.Instance.StartCoroutine(RebirthUtilities.CheckPurgeProgress(__instance, true));
                        }
                    }
                }

                //
                //  Check player position to check for purge, spawn prefab and last position
                //
                if (Time.time - RebirthVariables.scenarioCheck > scenarioCheckTick && __instance.biomeStandingOn != null)
                {
                    RebirthVariables.scenarioCheck = Time.time;
                    // MoveToSpawnPoint is called on every pass of this block, whatever the
                    // scenario.
                    RebirthUtilities.MoveToSpawnPoint(__instance, true);

                    // With no scenario, only the purge display flag is cleared. The purge label,
                    // name and position keep their last values.
                    if (RebirthVariables.customScenario == "none")
                        RebirthVariables.purgeDisplay = false;
                    else if (RebirthVariables.customScenario == "purge")
                    {
                        // The purge and discovered POI icons for the map are asked of the server
                        // once a game.
                        if (RebirthVariables.purgePrefabsLoaded == false)
                        {
                            // The flag is set before the request goes out, so the request is sent
                            // once per game even if no reply comes back.
                            RebirthVariables.purgePrefabsLoaded = true;
                            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageGetPurgePrefabs>().Setup(__instance.entityId), false);
                        }
                        // If the player is attached or flying, the purge display and POI fields
                        // are cleared in the final else branch, even when the player is standing
                        // in a POI.
                        if (useStaticObjectCheck == false && __instance.IsFlyMode.Value == false)
                        {
                            // Only a host or a single-player game outside the world editor
                            // computes the biome counts locally. In the editor, or as a client,
                            // the else branch runs, and it only sends a request when IsClient is
                            // true.
                            if (__instance.world.IsEditor() == false && ((SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer == true && GameManager.IsDedicatedServer == false) || SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer == true))
                            {
                                string biome = __instance.biomeStandingOn.m_sBiomeName;
                                // The counts are kept per biome name. The cleared count comes from
                                // RebirthManager and the spawned total from RebirthUtilities.
                                int clearedPrefabs = RebirthManager.GetTotalClearedPrefabCount(biome);

                                int totalPrefabs = RebirthUtilities.GetTotalSpawnedPrefab(biome);

                                // The stored value is read before ChangePurgeBiome writes the new
                                // cleared count, so currentClearedPrefabs holds the count from the
                                // previous pass. It only feeds the percentage that the test log
                                // prints.
                                int currentClearedPrefabs = RebirthUtilities.GetPurgeBiome(biome);
                                RebirthUtilities.ChangePurgeBiome(biome, clearedPrefabs);

                                float percentage = (float)currentClearedPrefabs / (float)totalPrefabs * 100f;

                                // For example, 12 cleared of 40 gives purgeDisplayPercentage 30
                                // and the label "12/40". With 45 cleared of 40 the percentage is
                                // 112.5 while the label is capped to "40/40". With 0 total
                                // prefabs, float division gives NaN or infinity rather than an
                                // exception.
                                RebirthVariables.purgeDisplayPercentage = (float)clearedPrefabs / (float)totalPrefabs * 100f;
                                int prefabDisplay = clearedPrefabs;
                                if (clearedPrefabs > totalPrefabs)
                                    prefabDisplay = totalPrefabs;

                                RebirthVariables.purgeLabel = prefabDisplay.ToString() + "/" + totalPrefabs.ToString();

                                // The detailed purge values are written to the log only while
                                // testPurge is on.
                                if (RebirthVariables.testPurge == true)
                                {
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive percentage: " + percentage.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive currentClearedPrefabs: " + currentClearedPrefabs.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive clearedPrefabs: " + clearedPrefabs.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive totalPrefabs: " + totalPrefabs.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive RebirthVariables.purgeDisplayPercentage: " + RebirthVariables.purgeDisplayPercentage.ToString());
                                }
                            }
                            else
                            {
                                // A client asks the server for purge progress. If this branch is
                                // reached by a non-client (for example, a host in the editor),
                                // nothing is sent.
                                if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient == true)
                                {
                                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageCheckPurgeProgress>().Setup(__instance.entityId), false);
                                }
                            }

                            // The POI lookup under the player runs for host and client alike,
                            // after the counts have been handled.
                            PrefabInstance poiAt = RebirthUtilities.GetPrefabAtPosition(__instance.position);
                            if (poiAt != null)
                            {
                                RebirthVariables.purgePrefabName = poiAt.prefab.PrefabName;
                                // Only the prefab name and bounding-box corner are kept, copied
                                // into a new Vector3. Nothing else from the POI is stored.
                                RebirthVariables.purgePrefabPosition = new Vector3(poiAt.boundingBoxPosition.x, poiAt.boundingBoxPosition.y, poiAt.boundingBoxPosition.z);

                                bool validCheck = true;
                                if (RebirthVariables.testPurge == true)
                                {
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.name: " + poiAt.name);
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.boundingBoxPosition: " + poiAt.boundingBoxPosition.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.prefab.PrefabName: " + poiAt.prefab.PrefabName);
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.prefab.Tags: " + poiAt.prefab.Tags.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.prefab.DifficultyTier: " + poiAt.prefab.DifficultyTier.ToString());
                                    Log.Out("EntityPlayerLocalPatches-OnUpdateLive poiatPosition.prefab.SleeperVolumes.Count: " + poiAt.prefab.SleeperVolumes.Count.ToString());
                                }

                                // A POI with no sleeper volumes is treated like having no POI at
                                // all: the purge display, name and position are cleared.
                                if (poiAt.prefab.SleeperVolumes.Count == 0)
                                {
                                    validCheck = false;
                                }

                                if (validCheck == true)
                                {
                                    //Singleplayer || Host
                                    if ((SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer == true && GameManager.IsDedicatedServer == false) || SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer == true)
                                    {
                                        // On a host, the player's total kills are mirrored into
                                        // $totalPurgeKills every pass, whether or not any new
                                        // kills were redeemed.
                                        int totalKills = RebirthManager.GetTotalKills(__instance.entityId);
                                        __instance.Buffs.SetCustomVar("$totalPurgeKills", totalKills);

                                        // The returned count is added to $purgeKills as a number
                                        // of kills. The loop below then turns that into supply
                                        // drops.
                                        int numDrops = RebirthManager.AutoRedeemKills(__instance.entityId);
                                        // The base kill goal drops by 10 for each $ModPurge level.
                                        // For example, a base of 50 with $ModPurge 2 gives a goal
                                        // of 30.
                                        int currentKillGoal = RebirthVariables.purgeAirDropNumKills - ((int)__instance.Buffs.GetCustomVar("$ModPurge") * 10);

                                        if (numDrops > 0)
                                        {
                                            __instance.Buffs.SetCustomVar("$purgeKills", __instance.Buffs.GetCustomVar("$purgeKills") + numDrops);

                                            int totalSupplyDrops = 0;

                                            // Each pass spends one threshold's worth of kills. The
                                            // threshold is the goal plus increment ×
                                            // $purgeKillsIncrement. With goal 40, increment 10,
                                            // step 0 and 95 kills: 95 ≥ 40 gives one drop, leaves
                                            // 55 and sets step 1. Then 55 ≥ 50 gives a second
                                            // drop, leaves 5 and sets step 2. Then 5 < 60 stops
                                            // the loop, giving two drops.
                                            while (__instance.Buffs.GetCustomVar("$purgeKills") >= currentKillGoal + (RebirthVariables.purgeAirDropNumKillsIncrement * (int)__instance.Buffs.GetCustomVar("$purgeKillsIncrement")))
                                            {
                                                // The threshold is recomputed from the current step
                                                // before the kills are taken off, so each drop costs
                                                // the threshold that was in force when it was
                                                // earned.
                                                int additionalKills = currentKillGoal + (RebirthVariables.purgeAirDropNumKillsIncrement * (int)__instance.Buffs.GetCustomVar("$purgeKillsIncrement"));
                                                totalSupplyDrops++;

                                                float custPurgeKillsIncrement = __instance.Buffs.GetCustomVar("$purgeKillsIncrement");

                                                __instance.Buffs.SetCustomVar("$purgeKills", __instance.Buffs.GetCustomVar("$purgeKills") - additionalKills);

                                                // The step only grows while increment × step is
                                                // below purgeAirDropNumKillsMax. With increment 10
                                                // and max 30, the step stops at 3, so the extra
                                                // kills per drop never go past 30.
                                                if (RebirthVariables.purgeAirDropNumKillsIncrement * custPurgeKillsIncrement < RebirthVariables.purgeAirDropNumKillsMax)
                                                {
                                                    __instance.Buffs.SetCustomVar("$purgeKillsIncrement", custPurgeKillsIncrement + 1);
                                                }
                                            }

                                            // The drops from this batch are added to any count
                                            // still pending.
                                            if (totalSupplyDrops > 0)
                                            {
                                                // This batch's drops are added to any count still
                                                // pending. The airdrop block above then spends them
                                                // one per successful spawn.
                                                __instance.Buffs.SetCustomVar("$numSupplyDrops", __instance.Buffs.GetCustomVar("$numSupplyDrops") + (float)totalSupplyDrops);
                                            }
                                        }

                                        // While checkSleeperVolumes is false, a new
                                        // checkSleeperVolumes coroutine starts on every 1-second
                                        // pass inside a valid POI. This method never sets that
                                        // flag.
                                        if (RebirthVariables.checkSleeperVolumes == false)
                                        {
                                            GameManager.Instance.StartCoroutine(RebirthUtilities.checkSleeperVolumes(poiAt, __instance, RebirthVariables.maxSleeperVolumeCount));
                                        }
                                    }
                                    else
                                    {
                                        if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient == true)
                                        {
                                            // A client skips kill redemption here and sends the
                                            // server its entityId together with
                                            // maxSleeperVolumeCount.
                                            SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageCheckSleeperVolumes>().Setup(__instance.entityId, RebirthVariables.maxSleeperVolumeCount), false);
                                        }
                                    }
                                }
                                else
                                {
                                    // POI without sleeper volumes: the purge HUD state is cleared
                                    // in the same way as the two branches below.
                                    RebirthVariables.purgeDisplay = false;
                                    RebirthVariables.purgePrefabName = "";
                                    RebirthVariables.purgePrefabPosition = Vector3.zero;
                                }
                            }
                            else
                            {
                                // No POI under the player: the purge display is turned off and the
                                // stored name and position are reset.
                                RebirthVariables.purgeDisplay = false;
                                RebirthVariables.purgePrefabName = "";
                                RebirthVariables.purgePrefabPosition = Vector3.zero;
                            }
                        }
                        else
                        {
                            // Attached or flying: the same reset, even if the player is inside a
                            // POI.
                            RebirthVariables.purgeDisplay = false;
                            RebirthVariables.purgePrefabName = "";
                            RebirthVariables.purgePrefabPosition = Vector3.zero;
                        }
                    }
                }

                //gamestage
                if (Time.time - RebirthVariables.gamestageCheck > gamestageCheckTick && __instance.biomeStandingOn != null)
                {
                    // This check is not gated by attachment, so the displayed gamestage keeps
                    // updating while riding, as long as a biome is known.
                    RebirthVariables.gamestageCheck = Time.time;

                    int gameStage = __instance.gameStage;
                    // biomeGameStage always gets the raw gameStage, before any POI adjustment.
                    RebirthVariables.biomeGameStage = gameStage;
                    int gameStageAdjustment = 0;

                    // The POI adjustment is skipped on horde nights and in the world editor. In
                    // those cases the displayed value is the raw gamestage.
                    if (RebirthUtilities.IsHordeNight() == false && __instance.world.IsEditor() == false)
                    {
                        // The prefab the player entity already holds is used first. The world POI
                        // lookup at the player's position is only made when that is null.
                        PrefabInstance poiAt = __instance.prefab;
                        if (poiAt == null)
                        {
                            poiAt = __instance.world.GetPOIAtPosition(__instance.position, false);
                        }
                        if (poiAt != null)
                        {
                            int difficultyTier = poiAt.prefab.DifficultyTier;
                            // Tier-0 POIs leave the adjustment at 0. For a tier above 0,
                            // AdjustGamestage gets the base stage, the tier and the biome ID.
                            if (difficultyTier > 0)
                            {
                                int currentBiomeID = RebirthUtilities.GetCurrentBiomeID(__instance.biomeStandingOn.m_sBiomeName);
                                gameStageAdjustment = RebirthUtilities.AdjustGamestage(gameStage, difficultyTier, currentBiomeID);
                            }
                        }
                    }

                    // For example, a base of 40 with an adjustment of 15 gives displayGamestage 55
                    // and the label "55".
                    RebirthVariables.displayGamestage = gameStage + gameStageAdjustment;
                    string displayGamestageLabel = RebirthVariables.displayGamestage.ToString();

                    // Under the hidesurprise infestation option, any in-progress quest with an
                    // activated rally marker replaces the label with "N/A". The numeric
                    // displayGamestage is still set.
                    if(RebirthVariables.customInfested == "hidesurprise")
                    {
                        //if there are active quests, don't display Hordenight GS
                        List<Quest> quests = __instance.QuestJournal.quests;
                        for (int i = 0; i < quests.Count; i++)
                        {
                            // The first matching quest is enough. break stops the scan once the
                            // label is replaced.
                            if (quests[i].CurrentState == Quest.QuestState.InProgress && quests[i].RallyMarkerActivated == true)
                            {
                                displayGamestageLabel = "N/A";
                                break;
                            }
                        }
                    }

                    RebirthVariables.displayGamestageLabel = displayGamestageLabel;
                }

                if (Time.time - RebirthVariables.modelLayerCheck > modelLayerCheckTick && useStaticObjectCheck == false)
                {
                    // The heat-map, no-hit logging and model-layer logging share this 1-second
                    // stamp, and all three are skipped while the player is attached.
                    RebirthVariables.modelLayerCheck = Time.time;

                    //If HeatMap is detected
                    if (__instance.Buffs.GetCustomVar("$ModHeatMapDetection") == 1f)
                    {
                        // Only a host or a single-player game reads the AI director's chunk data
                        // directly. A client asks the server through NetPackageGetHeatMapValue.
                        if ((SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer == true && GameManager.IsDedicatedServer == false) || SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer == true)
                        {
                            // Without an AI director, both heat-map vars keep their previous
                            // values.
                            if (GameManager.Instance.World.aiDirector != null)
                            {
                                AIDirectorChunkEventComponent componentChunkManager = GameManager.Instance.World.aiDirector.GetComponent<AIDirectorChunkEventComponent>();

                                // The player's float position is converted to a Vector3i to find
                                // the chunk it falls in.
                                AIDirectorChunkData chunkData = componentChunkManager.GetChunkDataFromPosition(new Vector3i(__instance.position.x, __instance.position.y, __instance.position.z));

                                float totalActivityLevel = 0f;
                                float totalCooldownDelay = 0f;

                                // With no chunk data, both values are written as 0. A
                                // cooldownDelay of 0 or less is also written as 0.
                                if (chunkData != null)
                                {
                                    totalActivityLevel = chunkData.ActivityLevel;
                                    if (chunkData.cooldownDelay > 0d)
                                    {
                                        totalCooldownDelay = chunkData.cooldownDelay;
                                    }
                                }

                                // The activity level and cooldown are stored as buff custom vars,
                                // so the cooldownDelay double is narrowed to a float.
                                __instance.Buffs.SetCustomVar("$ModHeatMapDetectionValue", totalActivityLevel);
                                __instance.Buffs.SetCustomVar("$ModHeatMapDetectionCooldown", totalCooldownDelay);
                            }
                        }
                        else
                        {
                            if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient == true)
                            {
                                SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageGetHeatMapValue>().Setup(__instance.entityId), false);
                            }
                        }
                    }

                    // While noHit is set, the player's model layer is logged on every 1-second
                    // pass.
                    if(RebirthVariables.noHit == true)
                    {
                        Log.Out("EntityPlayerLocalPatches-OnUpdateLive NO HIT, modelLayer: " + __instance.GetModelLayer().ToString());
                    }

                    if(RebirthVariables.logModelLayerCheck == true)
                    {
                        List<Transform> componentsInChildren = new List<Transform>();
                        // Passing true also collects inactive children, so every Transform under
                        // the model is checked, not just the active ones.
                        __instance.emodel.GetModelTransform().gameObject.GetComponentsInChildren(true, componentsInChildren);
                        List<Transform> list = componentsInChildren;

                        bool displayMessage = false;
                        for (int i = list.Count - 1; i >= 0; i--)
                        {
                            // Unity's built-in layer 2 is Ignore Raycast. Each object found on it
                            // is logged with its name and the in-game day, hour and minute.
                            if(list[i].gameObject.layer == 2)
                            {
                                // The world time is split into day, hour and minute only to build
                                // the log line.
                                ulong worldTime = GameManager.Instance.World.worldTime;
                                (int day, int oClock, int min) tuple = GameUtils.WorldTimeToElements(worldTime);
                                int Days = tuple.day;
                                int Hours = tuple.oClock;
                                int Min = tuple.min;

                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive gameObject: " + list[i].gameObject.name + " / Layer: " + list[i].gameObject.layer.ToString() + " / Game Time: " + Days.ToString() + "D: " + Hours.ToString() + "H: " + Min.ToString() + "M");
                                displayMessage = true;
                            }
                            
                        }

                        // A single tooltip is shown per pass, however many objects were found on
                        // layer 2.
                        if(displayMessage == true)
                            GameManager.ShowTooltip(__instance, "Your Model Layer is set to 2, preventing hits");
                    }
                }

                // The walkman flags are updated only when ScenarioSkip() is false and the player
                // is not attached, at most once every 10 seconds.
                if (RebirthUtilities.ScenarioSkip() == false && Time.time - RebirthVariables.walkmanCheck > walkmanCheckTick && useStaticObjectCheck == false)
                {
                    RebirthVariables.walkmanCheck = Time.time;

                    if (RebirthUtilities.HasMod(__instance, "ZalroDexWalkmanMod") == true)
                    {
                        // $walkman_FR is rewritten every pass: 1 while the mod is present, 0
                        // otherwise.
                        __instance.Buffs.SetCustomVar("$walkman_FR", 1f);

                        // Volumes 1 to 3 are handled, each through its own $volumeN_FR var.
                        for (int i = 1; i < 4; i++)
                        {
                            float currentMode = __instance.Buffs.GetCustomVar("$volume" + i.ToString() + "_FR");
                            // Only a volume still at 0 is evaluated for turning on. A volume
                            // already on is only turned off when musicMode is not 1.
                            if (currentMode == 0f)
                            {
                                List<ProgressionValue> progressionValues = new List<ProgressionValue>();
                                // The player's progression values are copied into a fresh list for
                                // each volume that is evaluated.
                                __instance.Progression.GetDict().CopyValuesTo(progressionValues);

                                bool validation = true;
                                // Outside music mode 1, validation is false, so the volume stays
                                // 0.
                                if (RebirthVariables.musicMode == 1)
                                {
                                    if (progressionValues.Count > 0)
                                    {
                                        foreach (ProgressionValue kvp in progressionValues)
                                        {
                                            // A progression whose ParentName is
                                            // "zalrodexskillsynthwavevolume" plus the volume
                                            // number blocks the volume while its level is 0. If no
                                            // such progression is found, validation stays true and
                                            // the volume is set to 1.
                                            if (kvp.ProgressionClass.ParentName == ("zalrodexskillsynthwavevolume" + i.ToString()))
                                            {
                                                if (kvp.Level == 0)
                                                {
                                                    validation = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    validation = false;
                                }

                                if (validation == true)
                                {
                                    __instance.Buffs.SetCustomVar("$volume" + i.ToString() + "_FR", 1f);
                                }
                                else
                                {
                                    __instance.Buffs.SetCustomVar("$volume" + i.ToString() + "_FR", 0f);
                                }
                            }
                            else
                            {
                                // Once set to 1, a volume stays on while musicMode is 1, even if
                                // the matching skill level is later 0.
                                if (RebirthVariables.musicMode != 1)
                                {
                                    __instance.Buffs.SetCustomVar("$volume" + i.ToString() + "_FR", 0f);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the mod, only $walkman_FR is cleared. The $volumeN_FR vars keep
                        // their values.
                        __instance.Buffs.SetCustomVar("$walkman_FR", 0f);
                    }
                }

                // Crafting progression is checked every 2 seconds when ScenarioSkip() is false and
                // the player is not attached.
                if (RebirthUtilities.ScenarioSkip() == false && Time.time - RebirthVariables.craftingCheck > craftingCheckTick && useStaticObjectCheck == false)
                {
                    RebirthVariables.craftingCheck = Time.time;

                    RebirthUtilities.checkCraftingProgression(__instance.inventory, __instance);

                    // cycleArea1 flips between 0 and 1 on each pass, so it changes every 2 seconds
                    // (0, 1, 0, ...). Any other value is left unchanged.
                    if (RebirthVariables.cycleArea1 == 0f)
                    {
                        RebirthVariables.cycleArea1 = 1f;
                    }
                    else if (RebirthVariables.cycleArea1 == 1f)
                    {
                        RebirthVariables.cycleArea1 = 0f;
                    }
                }

                if (Time.time - RebirthVariables.companionsCheck > companionsCheckTick && useStaticObjectCheck == false)   //Companion not properly removed upon death
                {
                    RebirthVariables.companionsCheck = Time.time;

                    // Up to one companion entry is removed per 5-second pass. The loop walks
                    // MemberList and ignores null slots.
                    for (int i = 0; i < __instance.companions.MemberList.Count; i++)
                    {
                        if(__instance.companions.MemberList[i] != null)
                        {
                            // The cast with `as` gives null both when the entity is gone from the
                            // world and when it is not an EntityNPCRebirth, and either case
                            // removes the entry.
                            EntityNPCRebirth npc = GameManager.Instance.World.GetEntity(__instance.companions.MemberList[i].entityId) as EntityNPCRebirth;
                            if (npc == null)
                            {
                                // After RemoveAt, OnGroupChanged is called and the loop stops, so
                                // the shifted indices are never read. Any further stale entry
                                // waits for the next pass.
                                __instance.companions.MemberList.RemoveAt(i);
                                __instance.companions.OnGroupChanged();

                                break;
                            }
                        }
                    }
                }

                //if a check is done for the player when the world is loading OR when the player is in the world editor (while taking a screenshot and his data is being wiped), it can break the player's data
                if (Time.time - RebirthVariables.biomeCheck > biomeCheckTick && __instance.world.IsEditor() == false)
                {
                    //playtesting does not have a biomeStandingOn until the player moves
                    if (RebirthVariables.customRebirthWeather == true)
                    {
                        // Playtesting sessions and frames with no biome underfoot skip the update.
                        if (GameUtils.IsPlaytesting() == false && __instance.biomeStandingOn != null)
                        {
                            // biomeCheck is written only here, so while the weather option is off,
                            // the game is playtesting or the biome is unknown, this block is
                            // entered again every frame.
                            RebirthVariables.biomeCheck = Time.time;
                            RebirthVariables.currentBiome = __instance.biomeStandingOn.m_sBiomeName;
                        }
                    }
                }

                //
                //  Check globalVariablesCheck
                //
                if (Time.time - RebirthVariables.variablesCheck > variablesCheckTick)
                {
                    // The stamp is written even when the player is not yet Spawned, so in that
                    // case the coroutine waits for the next 60-second pass.
                    RebirthVariables.variablesCheck = Time.time;

                    //Prevent startup issue with RebirthVariables.cachedLocationGO
                    if (__instance.Spawned)
                    {
                        // UpdateLocalVariables runs as a coroutine on GameManager, so its work can
                        // span frames after this prefix returns.
                        GameManager.Instance.StartCoroutine(RebirthVariables.UpdateLocalVariables(__instance));
                    }
                }


                // Auras are pushed at most once every 30 seconds when ScenarioSkip() is false.
                // This is not gated by attachment.
                if (RebirthUtilities.ScenarioSkip() == false && Time.time - RebirthVariables.auraCheck > auraCheckTick)
                {
                    RebirthVariables.auraCheck = Time.time;

                    //
                    //  Check auras
                    //
                    string customAuraRange = RebirthVariables.customAuraRange;

                    // Each aura applies only if the player carries its ZalroDexBuff<aura>Aura buff,
                    // has a progression level above 0 and has the matching mod.
                    foreach (string aura in RebirthVariables.localAuras.Keys)
                    {
                        // The buff name is "ZalroDexBuff" + key + "Aura". The key comes from the
                        // localAuras dictionary, which also supplies the progression, mod and
                        // ally-buff names.
                        if (__instance.Buffs.HasBuff("ZalroDexBuff" + aura + "Aura"))
                        {
                            ProgressionValue cpv = __instance.Progression.GetProgressionValue(RebirthVariables.localAuras[aura].progressionName);
                            // The aura strength is the progression level. It picks the ally buff,
                            // whose name is allyAura followed by that level.
                            int level = cpv.Level;

                            if (level > 0 && RebirthUtilities.HasMod(__instance, RebirthVariables.localAuras[aura].modName) == true)
                            {
                                if (__instance.Party != null && __instance.Party.MemberList != null)
                                {
                                    for (int k = 0; k < __instance.Party.MemberList.Count; k++)
                                    {
                                        EntityPlayer entityPlayer = __instance.Party.MemberList[k];

                                        // Party members within PartySharedKillRange qualify. The
                                        // "always" and "never" options override the distance test
                                        // in either direction, and the player's own entry is
                                        // excluded by entity ID below.
                                        bool checkDistance = Vector3.Distance(entityPlayer.position, __instance.position) < GameStats.GetInt(EnumGameStats.PartySharedKillRange);
                                        if (customAuraRange == "always")
                                        {
                                            checkDistance = true;
                                        }
                                        else if (customAuraRange == "never")
                                        {
                                            checkDistance = false;
                                        }

                                        if (entityPlayer.entityId != __instance.entityId && checkDistance == true)
                                        {
                                            // A member who already has the buff at exactly this
                                            // level is skipped. Otherwise weaker versions are
                                            // removed and this level is added.
                                            if (entityPlayer.Buffs.HasBuff(RebirthVariables.localAuras[aura].allyAura + level) == false)
                                            {
                                                bool auraValidation = true;
                                                foreach (BuffValue buff in entityPlayer.Buffs.ActiveBuffs)
                                                {
                                                    if (buff != null && buff.BuffClass != null)
                                                    {
                                                        BuffClass bc = buff.BuffClass;
                                                        // Any active buff whose name contains the allyAura
                                                        // text is treated as a leveled copy. The text left
                                                        // after removing allyAura has to parse as an
                                                        // integer.
                                                        if (bc.Name.Contains(RebirthVariables.localAuras[aura].allyAura))
                                                        {
                                                            // For example, with allyAura "X" at level 3, a
                                                            // member holding "X1" loses it and gets "X3". A
                                                            // member holding "X4" keeps it (4 is not below 3)
                                                            // and also gets "X3".
                                                            if (int.Parse(bc.Name.Replace(RebirthVariables.localAuras[aura].allyAura, "")) < level)
                                                            {
                                                                entityPlayer.Buffs.RemoveBuff(bc.Name);
                                                            }
                                                        }
                                                    }
                                                }


                                                if (auraValidation == true)
                                                {
                                                    // The buff for the current level is added after the
                                                    // weaker ones are cleared.
                                                    entityPlayer.Buffs.AddBuff(RebirthVariables.localAuras[aura].allyAura + level);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Companions get the same leveled ally buff without any distance
                                // or aura-range test, but only when they carry the "ranged" tag.
                                for (int k = 0; k < __instance.Companions.Count; k++)
                                {
                                    EntityNPCRebirth en = __instance.Companions[k] as EntityNPCRebirth;

                                    // The tag set is parsed again for each companion on each pass.
                                    if (en.HasAllTags(FastTags<TagGroup.Global>.Parse("ranged")))
                                    {
                                        if (en.Buffs.HasBuff(RebirthVariables.localAuras[aura].allyAura + level) == false)
                                        {
                                            bool auraValidation = true;
                                            foreach (BuffValue buff in en.Buffs.ActiveBuffs)
                                            {
                                                if (buff != null && buff.BuffClass != null)
                                                {
                                                    BuffClass bc = buff.BuffClass;
                                                    if (bc.Name.Contains(RebirthVariables.localAuras[aura].allyAura))
                                                    {
                                                        if (int.Parse(bc.Name.Replace(RebirthVariables.localAuras[aura].allyAura, "")) < level)
                                                        {
                                                            en.Buffs.RemoveBuff(bc.Name);
                                                        }
                                                    }
                                                }
                                            }

                                            if (auraValidation == true)
                                            {
                                                en.Buffs.AddBuff(RebirthVariables.localAuras[aura].allyAura + level);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The event timestamps are kept in the player's buff custom vars rather than in
                // RebirthVariables, so they belong to this player's buffs.
                float banditsTimeout = __instance.Buffs.GetCustomVar("$ZalroDexEventCheck");
                float banditsTimeoutEntity = __instance.Buffs.GetCustomVar("$ZalroDexEventCheckEntity");
                float banditsTimeoutEntityBloodMoon = __instance.Buffs.GetCustomVar("$ZalroDexEventCheckEntityBloodMoon");
                float custEventCheckCooldown = __instance.Buffs.GetCustomVar("$ZalroDexEventCheckCooldown");
                float numEvents = __instance.Buffs.GetCustomVar("$ZalroDexNumEvents");

                // Base intervals in seconds: 60 for zombie events, 30 for seeker/bandit checks,
                // and 10 for each step of the total-cooldown countdown. The first two are divided
                // by the frequency percentage below.
                float eventCheckDefault = 60f;
                float eventCheckEntityDefault = 30f;
                float eventCheckCooldownDefault = 10f;

                // The remaining event cooldown is read once here and only lowered below. The
                // zombie spawn path needs it to be 0 or less.
                int custEventCheckTotalCooldown = (int)__instance.Buffs.GetCustomVar("$ZalroDexEventTotalCooldown");
                // A stored timestamp later than the current Time.time cannot be a past moment on
                // this clock. It is reset to 0 so the elapsed-time test passes at once, instead of
                // waiting until the clock catches up.
                if (banditsTimeout > Time.time)
                {
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheck", 0f);
                    banditsTimeout = 0f;
                }
                if (banditsTimeoutEntity > Time.time)
                {
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckEntity", 0f);
                    banditsTimeoutEntity = 0f;
                }
                if (banditsTimeoutEntityBloodMoon > Time.time)
                {
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckEntityBloodMoon", 0f);
                    banditsTimeoutEntityBloodMoon = 0f;
                }
                if (custEventCheckCooldown > Time.time)
                {
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckCooldown", 0f);
                    custEventCheckCooldown = 0f;
                }

                // Every 10 seconds, the total cooldown is reduced by 10 and floored at 0. For
                // example, 35 becomes 25, 15, 5 and then 0 over four steps, about 40 seconds. The
                // local copy takes the reduced value, so the zombie path in this same frame sees
                // it.
                if(Time.time - custEventCheckCooldown > eventCheckCooldownDefault)
                {
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckCooldown", Time.time);

                    custEventCheckTotalCooldown = (int)__instance.Buffs.GetCustomVar("$ZalroDexEventTotalCooldown") - 10;
                    if (custEventCheckTotalCooldown < 0)
                        custEventCheckTotalCooldown = 0;
                    __instance.Buffs.SetCustomVar("$ZalroDexEventTotalCooldown", custEventCheckTotalCooldown);
                }

                //Spawn Shitty Seeker on late horde nights
                if (RebirthUtilities.ScenarioSkip() == false && Time.time - banditsTimeoutEntityBloodMoon > eventCheckEntityDefault && useStaticObjectCheck == false)
                {
                    // This horde-night seeker roll runs every 30 seconds when ScenarioSkip() is
                    // false and the player is not attached. It is not scaled by the
                    // events-frequency option.
                    int randomInt2 = 0;

                    if (RebirthVariables.customHordeNight == true && RebirthUtilities.IsHordeNight() == true)
                    {
                        // A seeker spawns only when the roll is exactly 1 out of the range
                        // starting at 1 and ending at 50.
                        randomInt2 = __instance.rand.RandomRange(1, 50);

                        // The tier here is chosen from the player's progression level, not from
                        // the entity's gameStage.
                        int gamestage = __instance.Progression.GetLevel();
                        if (randomInt2 == 1)
                        {
                            // The tiers are 20 levels wide from 30: 30–49 spawns Seeker001 and so
                            // on up to 150+ for Seeker007, with the third argument rising from 1
                            // to 4. Below level 30 the roll spawns nothing.
                            if (gamestage >= 30 && gamestage < 50)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker001", 1, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 50 && gamestage < 70)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker002", 1, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 70 && gamestage < 90)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker003", 2, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 90 && gamestage < 110)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker004", 2, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 110 && gamestage < 130)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker005", 3, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 130 && gamestage < 150)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker006", 3, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                            else if (gamestage >= 150)
                            {
                                RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker007", 4, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                if (RebirthVariables.customEventsNotification == true)
                                    GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                            }
                        }
                    }
                    // The stamp is rewritten on every pass, whether or not it is a horde night or
                    // a seeker spawned.
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckEntityBloodMoon", Time.time);
                }

                // The named frequency options map to percentages: less is 50, normal is 100 and
                // more is 150. Any other text is parsed as a number itself.
                string customEventsFrequency = RebirthVariables.customEventsFrequency;
                if(customEventsFrequency == "less")
                {
                    customEventsFrequency = "50";
                }
                else if(customEventsFrequency == "normal")
                {
                    customEventsFrequency = "100";
                }
                else if(customEventsFrequency == "more")
                {
                    customEventsFrequency = "150";
                }
                // For example, "less" gives 0.5, "normal" gives 1 and "more" gives 1.5. A value
                // that is not a number makes float.Parse throw.
                float eventPercent = float.Parse(customEventsFrequency) / 100f;

                // At 0 percent, the seeker/bandit and zombie event checks are skipped for this
                // frame. All the work above has already run.
                if (eventPercent == 0f)
                {
                    return true;
                }

                //Spawn Shitty Seeker
                float custEventCheckDefaultEntity = eventCheckEntityDefault/eventPercent;
                // The interval is 30 divided by the percentage: 60 seconds on less, 30 on normal
                // and 20 on more. The test path only needs testEvents with category 2, and it is
                // the only part here limited by attachment.
                if ((RebirthUtilities.ScenarioSkip() == false && Time.time - banditsTimeoutEntity > custEventCheckDefaultEntity) || 
                    (RebirthVariables.testEvents == true && RebirthVariables.testEventsCategory == 2 && useStaticObjectCheck == false))
                {
                    int randomInt = 0;
                    // The perkDaringAdventurer level plus 1 becomes the loot-container suffix.
                    // Level 0 gives "…EntityTier1".
                    float eventMod = __instance.Progression.GetProgressionValue("perkDaringAdventurer").calculatedLevel + 1;

                    // No seeker or bandit spawns on a horde night, but the stamp below is still
                    // written.
                    if (RebirthUtilities.IsHordeNight() == false)
                    {
                        bool isInsidePOIOrTown = RebirthUtilities.IsIndoors(__instance);   //IsInsidePOI takes a while to complete so by the time we have the result, we ran goBandit through the code...
                        bool isQuestingInPOI = RebirthUtilities.IsQuestingInPOI(__instance);

                        // A roll of 0–1 leads to a seeker and 6–8 to a bandit group. Any other
                        // roll spawns neither, unless the POI trigger fires.
                        randomInt = __instance.rand.RandomRange(0, 500);
                        int gamestage = __instance.Progression.Level;

                        // Test mode replaces the roll and the level with fixed values, clears both
                        // bandit buffs and zeroes the cooldown copy.
                        if (RebirthVariables.testEvents == true)
                        {
                            randomInt = RebirthVariables.testEventsType;
                            gamestage = RebirthVariables.testEventsPlayerLevel;

                            __instance.Buffs.RemoveBuff("ZalroDexBanditEvent");
                            __instance.Buffs.RemoveBuff("ZalroDexBanditEventInProgress");
                            custEventCheckTotalCooldown = 0;

                            Log.Out("EntityPlayerLocalPatches-OnUpdateLive randomInt: " + randomInt.ToString());
                        }

                        bool skipEvent = false;
                        string optionEntityEvents = RebirthVariables.customEntityEvents;

                        bool customEventsBandits = RebirthVariables.customEventsBandits;
                        // "never" blocks these events. "notquesting" blocks them only while the
                        // player is on a quest.
                        if (optionEntityEvents == "never")
                        {
                            skipEvent = true;
                        }
                        else if(optionEntityEvents == "notquesting")
                        {
                            if(RebirthUtilities.IsQuesting(__instance) == true)
                            {
                                skipEvent = true;
                            }
                        }

                        //testing
                        if (RebirthVariables.testEvents == true)
                        {
                            // Test mode forces the indoor test to pass and clears the skip, so a
                            // test run gets past the location and option gates.
                            isInsidePOIOrTown = true;
                            skipEvent = false;

                            Log.Out("EntityPlayerLocalPatches-OnUpdateLive isIndoors: " + isInsidePOIOrTown.ToString());
                            Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK ENTITY EVENTS, optionEntityEvents: " + optionEntityEvents);
                            Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK ENTITY EVENTS, RebirthUtilities.IsQuesting(__instance): " + RebirthUtilities.IsQuesting(__instance).ToString());
                            Log.Out("EntityPlayerLocalPatches-OnUpdateLive skipEvent: " + skipEvent.ToString());
                        }

                        // Seekers are spawned inside this branch too, so they also need the player
                        // indoors or questing in a POI, the bandit option on and no skip.
                        if ((isInsidePOIOrTown == true || isQuestingInPOI == true) && skipEvent == false && customEventsBandits == true)
                        {
                            string navIconBossEvent = RebirthVariables.navIconBossEventNoHealth;
                            string navIconSupportEvent = RebirthVariables.navIconSupportEventNoHealth;
                            if (RebirthVariables.customTargetBarVisibility == "always")
                            {
                                navIconBossEvent = RebirthVariables.navIconBossEvent;
                                navIconSupportEvent = RebirthVariables.navIconSupportEvent;
                            }
                            if(RebirthVariables.customEventsNotification == false)
                            {
                                navIconBossEvent = "";
                                navIconSupportEvent = "";
                            }

                            navIconSupportEvent = "";
                            navIconBossEvent = "";

                            // The ClassLevels result picks the bandit tier. A value below 2.3
                            // starts no bandit group at all.
                            float eventLootTierRarity = RebirthUtilities.ClassLevels(__instance);
                            // A test run is switched off here, before any spawn, and replaces the
                            // tier value with the configured test class level.
                            if (RebirthVariables.testEvents == true)
                            {
                                RebirthVariables.testEvents = false;
                                RebirthVariables.testEventsCategory = 0;
                                eventLootTierRarity = RebirthVariables.testEventsClassLevel;

                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive PLAYER TEST EVENT TURNED OFF");
                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive navIconBoss: " + navIconBossEvent);
                            }

                            // Bandits need at least level 10 and no event already in progress for
                            // this player.
                            if (gamestage >= 10 && __instance.Buffs.HasBuff("ZalroDexBanditEventInProgress") == false)
                            {
                                // While questing in a POI, the POI's difficulty tier can trigger
                                // the event on its own, whatever the roll.
                                bool triggerPOIEvent = false;
                                if (isQuestingInPOI == true)
                                {
                                    PrefabInstance poiAt = RebirthUtilities.GetPrefabAtPosition(__instance.position);
                                    if (poiAt != null)
                                    {
                                        int difficultyTier = poiAt.prefab.DifficultyTier;
                                        triggerPOIEvent = RebirthUtilities.WillPOIBanditEventTrigger(difficultyTier);
                                    }
                                }

                                // A roll of 6, 7 or 8, or the POI trigger, starts a group.
                                if ((randomInt >= 6 && randomInt <= 8) || triggerPOIEvent == true)
                                {
                                    // The group is blocked if this player still holds the
                                    // BanditEvent buff, or if any party member within 100 units
                                    // has an event in progress.
                                    bool groupCheck = __instance.Buffs.HasBuff("ZalroDexBanditEvent");
                                    if (__instance.Party != null && __instance.Party.MemberList != null)
                                    {
                                        for (int i = 0; i < __instance.Party.MemberList.Count; i++)
                                        {
                                            EntityPlayer ep = __instance.Party.MemberList[i];
                                            float dist = ep.GetDistance(__instance);
                                            if (dist < 100 && ep.Buffs.HasBuff("ZalroDexBanditEventInProgress") == true)
                                            {
                                                groupCheck = true;
                                                break;
                                            }
                                        }
                                    }

                                    // Each tier below sets both bandit buffs on the player before
                                    // spawning. The in-progress buff then blocks new groups until
                                    // something removes it.
                                    if (groupCheck == false)
                                    {
                                        string minionBuffTier = "ZalroDexNPCMinionBuffTier1";
                                        string eventBuffTier = "ZalroDexNPCSupportBuffTier1";
                                        string bossBuffTier = "ZalroDexNPCBossBuffTier1";
                                        string eventLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        // For example, a class level of 4.0 falls in 3.4–4.7 and
                                        // spawns the tier-2 group. The groups are 6, 7, 8 and 9
                                        // entities for tiers 1 to 4.
                                        if (eventLootTierRarity >= 2.3f && eventLootTierRarity < 3.4f)
                                        {
                                            __instance.Buffs.AddBuff("ZalroDexBanditEvent");
                                            __instance.Buffs.AddBuff("ZalroDexBanditEventInProgress");

                                            RebirthUtilities.PlayCompanionSpawnSound(__instance);

                                            // Minion spawns pass -1, an empty loot name, 0, an
                                            // empty icon and the minion buff tier. The support and
                                            // boss calls differ only in those arguments.
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001cBat", 1, "", "", "40", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002hSpear", 1, "", "", "41", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002fKnife", 1, "", "", "42", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            // The two support spawns pass 99 with the support icon
                                            // and the support buff tier.
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001gMachete", 1, "", "", "43", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002bBat", 1, "", "", "44", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            // The boss spawn is the one that passes 2, the
                                            // per-perk loot container, 1, the boss icon and the
                                            // boss buff tier.
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002dAxe", 1, "", "", "45", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, 2, -1, "", eventLootTier, 1, navIconBossEvent, bossBuffTier);
                                        }
                                        else if (eventLootTierRarity >= 3.4f && eventLootTierRarity < 4.7f)
                                        {
                                            // Tier 2 swaps the buff tiers and adds one more
                                            // minion, using a pipe-rifle boss.
                                            minionBuffTier = "ZalroDexNPCMinionBuffTier2";
                                            eventBuffTier = "ZalroDexNPCSupportBuffTier2";
                                            bossBuffTier = "ZalroDexNPCBossBuffTier2";
                                            eventLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                            __instance.Buffs.AddBuff("ZalroDexBanditEvent");
                                            __instance.Buffs.AddBuff("ZalroDexBanditEventInProgress");

                                            RebirthUtilities.PlayCompanionSpawnSound(__instance);

                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001cBat", 1, "", "", "40", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001bAxe", 1, "", "", "41", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001gMachete", 1, "", "", "42", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002fKnife", 1, "", "", "44", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002dAxe", 1, "", "", "45", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002hSpear", 1, "", "", "46", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001hPipeRifle", 1, "", "", "47", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, 2, -1, "", eventLootTier, 1, navIconBossEvent, bossBuffTier);
                                        }
                                        else if (eventLootTierRarity >= 4.7f && eventLootTierRarity < 6.2f)
                                        {
                                            // Tier 3 has three minions more than tier 1, with two
                                            // ranged supports and a pipe-pistol boss.
                                            minionBuffTier = "ZalroDexNPCMinionBuffTier3";
                                            eventBuffTier = "ZalroDexNPCSupportBuffTier3";
                                            bossBuffTier = "ZalroDexNPCBossBuffTier3";
                                            eventLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                            __instance.Buffs.AddBuff("ZalroDexBanditEvent");
                                            __instance.Buffs.AddBuff("ZalroDexBanditEventInProgress");

                                            RebirthUtilities.PlayCompanionSpawnSound(__instance);

                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001cBat", 1, "", "", "40", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001bAxe", 1, "", "", "41", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001gMachete", 1, "", "", "42", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002fKnife", 1, "", "", "45", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002hSpear", 1, "", "", "46", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditWoman001bMachete", 1, "", "", "47", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001fPipeRifle", 1, "", "", "48", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001aPipePistol", 1, "", "", "49", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, 2, -1, "", eventLootTier, 1, navIconBossEvent, bossBuffTier);
                                        }
                                        else if (eventLootTierRarity >= 6.2f)
                                        {
                                            // Tier 4 adds a ranged minion and uses a
                                            // pipe-machine-gun boss.
                                            minionBuffTier = "ZalroDexNPCMinionBuffTier4";
                                            eventBuffTier = "ZalroDexNPCSupportBuffTier4";
                                            bossBuffTier = "ZalroDexNPCBossBuffTier4";
                                            eventLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                            __instance.Buffs.AddBuff("ZalroDexBanditEvent");
                                            __instance.Buffs.AddBuff("ZalroDexBanditEventInProgress");

                                            RebirthUtilities.PlayCompanionSpawnSound(__instance);

                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001cBat", 1, "", "", "40", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001bAxe", 1, "", "", "41", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001gMachete", 1, "", "", "42", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002fKnife", 1, "", "", "45", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan002hSpear", 1, "", "", "46", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001aPipePistol", 1, "", "", "51", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 0, "", minionBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001fPipeRifle", 1, "", "", "52", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001hPipeRifle", 1, "", "", "53", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, + 99, -1, "", "", 0, navIconSupportEvent, eventBuffTier);
                                            RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexBanditMan001cPipeMachineGun", 1, "", "", "54", "static", "", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, 2, -1, "", eventLootTier, 1, navIconBossEvent, bossBuffTier);
                                        }
                                    }
                                }
                            }

                            //Seeker and Shitty Seeker   
                            if (randomInt >= 0 && randomInt <= 1)
                            {
                                // Outside horde nights, the seeker tiers are 10 levels wide from
                                // 30, up to Seeker007 at 90+. This ladder is steeper than the
                                // horde-night one.
                                if (gamestage >= 30 && gamestage < 40)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker001", 1, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 40 && gamestage < 50)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker002", 1, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 50 && gamestage < 60)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker003", 2, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 60 && gamestage < 70)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker004", 2, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 70 && gamestage < 80)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker005", 3, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 80 && gamestage < 90)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker006", 3, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                                else if (gamestage >= 90)
                                {
                                    RebirthUtilities.SpawnEntity(__instance.entityId, "ZalroDexSeeker007", 4, "", "", "50", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1);
                                    if (RebirthVariables.customEventsNotification == true)
                                        GameManager.ShowTooltip(__instance, Localization.Get("ttSeeker"));
                                }
                            }
                        }
                    }
                    // The stamp is written on every pass, including horde nights and passes where
                    // nothing spawned.
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheckEntity", Time.time);
                }

                //Spawn Bandits
                float custEventCheckDefault = eventCheckDefault/eventPercent;
                // The zombie-event interval is 60 divided by the percentage: 120 seconds on less,
                // 60 on normal and 40 on more. The test path needs testEvents with category 1 and
                // the player not attached.
                if ((RebirthUtilities.ScenarioSkip() == false && Time.time - banditsTimeout > custEventCheckDefault) || (RebirthVariables.testEvents == true && RebirthVariables.testEventsCategory == 1 && useStaticObjectCheck == false))
                {
                    // Holding any item tagged shovel or auger blocks this event path for the pass.
                    bool isHoldingAmmoDetector = __instance.inventory.holdingItem.HasAnyTags(FastTags<TagGroup.Global>.Parse("shovel,auger"));

                    int randomInt = 0;
                    float eventMod = __instance.Progression.GetProgressionValue("perkDaringAdventurer").calculatedLevel + 1;

                    if (RebirthUtilities.IsHordeNight() == false)
                    {
                        // Only the hour is used: it decides whether events are allowed now.
                        ulong worldTime = GameManager.Instance.World.worldTime;
                        (int day, int oClock, int min) tuple = GameUtils.WorldTimeToElements(worldTime);
                        int Days = tuple.day;
                        int Hours = tuple.oClock;
                        int Min = tuple.min;
                        // The tier and the roll range use the progression level. The spawned
                        // entity groups use the entity's gameStage further down.
                        int gamestage = __instance.Progression.GetLevel();

                        // 0.75 divided by the percentage gives 1.5 on less, 0.75 on normal and 0.5
                        // on more. It widens or narrows the roll range and is also passed to
                        // GetEventCooldown.
                        float gamestageMultiplier = 0.75f/eventPercent;

                        int maxSimultaneousEvents = 1;  //max number of simultaneous events 
                        // Events are allowed from hour 4 up to the end of hour 21. The night
                        // option widens that to hours 0–22.
                        bool nightCheck = Hours >= 4 && Hours < 22;
                        bool customEventsNight = RebirthVariables.customEventsNight;
                        if(customEventsNight == true)
                        {
                            nightCheck = (Hours >= 0 && Hours < 23);
                        }

                        // Limits on events started since the last reset: on less, always 1; on
                        // more, 1 below level 20, 2 for 20–59 and 3 at 60+; on normal, 1 below 60
                        // and 2 at 60+.
                        if (eventPercent <= 0.5f)   //Less
                        {
                            if (gamestage >= 20 && gamestage < 60)
                            {
                                maxSimultaneousEvents = 1;
                            }
                            else if (gamestage >= 60)
                            {
                                maxSimultaneousEvents = 1;
                            }
                        }
                        else if(eventPercent >= 1.5f)   //More
                        {
                            maxSimultaneousEvents = 1;

                            if (gamestage >= 20 && gamestage < 60)
                            {
                                maxSimultaneousEvents = 2;
                            }
                            else if (gamestage >= 60)
                            {
                                maxSimultaneousEvents = 3;
                            }
                        }
                        else    //Normal
                        {
                            if (gamestage >= 20 && gamestage < 60)
                            {
                                maxSimultaneousEvents = 1;
                            }
                            else if (gamestage >= 60)
                            {
                                maxSimultaneousEvents = 2;
                            }
                        }

                        // $ZalroDexNumEvents counts events started since the last reset outside the
                        // allowed hours.
                        bool simultaneousEventCheck = numEvents < maxSimultaneousEvents;

                        //testing
                        if (RebirthVariables.testEvents == true)
                        {
                            nightCheck = true;
                            simultaneousEventCheck = true;
                            gamestage = RebirthVariables.testEventsPlayerLevel;
                        }

                        // Outside the allowed hours, the else branch resets the counters. Failing
                        // any of the other conditions changes nothing.
                        if ((nightCheck == true && simultaneousEventCheck == true) && isHoldingAmmoDetector == false && useStaticObjectCheck == false)
                        {
                            // For example, level 10 on normal rolls up to 1000 × 0.75 = 750, and a
                            // roll of 0–5 starts an event. Higher levels shrink the range to 950,
                            // 900 or 850, and levels below 8 use the 850 range.
                            if (gamestage >= 8 && gamestage < 15)
                            {
                                randomInt = (int)__instance.rand.RandomRange(0f, 1000f * gamestageMultiplier);
                            }
                            else if (gamestage >= 15 && gamestage < 25)
                            {
                                randomInt = (int)__instance.rand.RandomRange(0f, 950f * gamestageMultiplier);
                            }
                            else if (gamestage >= 25 && gamestage < 35)
                            {
                                randomInt = (int)__instance.rand.RandomRange(0f, 900f * gamestageMultiplier);
                            }
                            else
                            {
                                randomInt = (int)__instance.rand.RandomRange(0f, 850f * gamestageMultiplier);
                            }

                            // The restriction option can block the event: "off" always,
                            // "onlyquesting" unless questing, "notquesting" while questing,
                            // "notinside" while indoors, and "notquestinginside" in either case.
                            string customEventRestrictions = RebirthVariables.customEventRestrictions;
                            bool skipEvent = false;
                            if (customEventRestrictions == "off")
                            {
                                skipEvent = true;
                            }
                            else if (customEventRestrictions == "onlyquesting")
                            {
                                if (RebirthUtilities.IsQuesting(__instance) == false)
                                {
                                    skipEvent = true;
                                }
                            }
                            else if (customEventRestrictions == "notquesting")
                            {
                                if (RebirthUtilities.IsQuesting(__instance) == true)
                                {
                                    skipEvent = true;
                                }
                            }
                            else if (customEventRestrictions == "notinside")
                            {
                                if (RebirthUtilities.IsIndoors(__instance) == true)
                                {
                                    skipEvent = true;
                                }
                            }
                            else if (customEventRestrictions == "notquestinginside")
                            {
                                if (RebirthUtilities.IsQuesting(__instance) == true || RebirthUtilities.IsIndoors(__instance) == true)
                                {
                                    skipEvent = true;
                                }
                            }

                            //testing
                            if (RebirthVariables.testEvents == true && RebirthVariables.testEventsCategory == 1)
                            {
                                // The test path replaces the roll, zeroes the cooldown copy and
                                // clears the skip, so the configured event type is forced through.
                                randomInt = RebirthVariables.testEventsType;
                                custEventCheckTotalCooldown = 0;
                                skipEvent = false;
                            }

                            // An event can only start once the total cooldown has counted down to
                            // 0.
                            if (custEventCheckTotalCooldown <= 0 && skipEvent == false)  
                            {
                                bool isEventStarted = false;
                                // Only the level 8–19 tier clears this flag, so that tier spawns a
                                // boss and minions but no supports.
                                bool isZombieSpawnRequired = true;
                                string minionBuffTier = "";
                                string supportBuffTier = "";
                                string bossBuffTier = "";
                                string entityLootTier = "";
                                SpawnType spawnType = SpawnType.None;

                                // The defaults are 10 minions and 2 supports. The animal branches
                                // and the random difficulty below change these.
                                int numMinionSpawns = 10; //number of minion spawns
                                int numSupportSpawns = 2;  //number of support spawns

                                // Levels 8–19 only have the zombie event on a roll of 0–5. There
                                // is no zombie-animal variant at these levels.
                                if (gamestage >= 8 && gamestage < 20)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier1";

                                        bossBuffTier = "ZalroDexBossBuffTier1B";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;
                                        isZombieSpawnRequired = false;

                                        spawnType = SpawnType.Zombies;
                                    }
                                }
                                // This is a new if, not an else-if, so its ladder is checked after
                                // the 8–19 block. Levels 8–19 match none of its ranges.
                                if (gamestage >= 20 && gamestage < 35)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier1";
                                        supportBuffTier = "ZalroDexSupportBuffTier1";

                                        bossBuffTier = "ZalroDexBossBuffTier1B";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.Zombies;
                                    }
                                }
                                else if (gamestage >= 35 && gamestage < 50)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier2";
                                        supportBuffTier = "ZalroDexSupportBuffTier2";

                                        bossBuffTier = "ZalroDexBossBuffTier1C";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.Zombies;
                                    }
                                    else if (randomInt >= 6 && randomInt <= 7 && RebirthVariables.customEventsZombieAnimals == true)
                                    {
                                        // From level 35, a roll of 6 or 7 starts a zombie-animal
                                        // event when that option is on. It uses no-speed minion
                                        // buffs, no support buff and an animal boss buff.
                                        minionBuffTier = "ZalroDexMinionBuffTier2NoSpeed";
                                        supportBuffTier = "";

                                        bossBuffTier = "ZalroDexBossBuffTier2Animal";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;
                                        // In the 35–79 animal tiers, a single support is
                                        // requested. The 80+ animal tiers keep the default 2.
                                        numSupportSpawns = 1;

                                        spawnType = SpawnType.ZombieAnimals;
                                    }
                                }
                                else if (gamestage >= 50 && gamestage < 80)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier3";
                                        supportBuffTier = "ZalroDexSupportBuffTier3";

                                        bossBuffTier = "ZalroDexBossBuffTier1D";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.Zombies;
                                    }
                                    else if (randomInt >= 6 && randomInt <= 7 && RebirthVariables.customEventsZombieAnimals == true)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier3NoSpeed";
                                        supportBuffTier = "";

                                        bossBuffTier = "ZalroDexBossBuffTier3Animal";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;
                                        numSupportSpawns = 1;

                                        spawnType = SpawnType.ZombieAnimals;
                                    }
                                }
                                else if (gamestage >= 80 && gamestage < 110)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier4";
                                        supportBuffTier = "ZalroDexSupportBuffTier4";

                                        bossBuffTier = "ZalroDexBossBuffTier1E";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.Zombies;
                                    }
                                    else if (randomInt >= 6 && randomInt <= 7 && RebirthVariables.customEventsZombieAnimals == true)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier4NoSpeed";
                                        supportBuffTier = "";

                                        bossBuffTier = "ZalroDexBossBuffTier4Animal";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.ZombieAnimals;
                                    }
                                }
                                else if (gamestage >= 110)
                                {
                                    if (randomInt >= 0 && randomInt <= 5)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier5";
                                        supportBuffTier = "ZalroDexSupportBuffTier5";

                                        bossBuffTier = "ZalroDexBossBuffTier1F";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.Zombies;
                                    }
                                    else if (randomInt >= 6 && randomInt <= 7 && RebirthVariables.customEventsZombieAnimals == true)
                                    {
                                        minionBuffTier = "ZalroDexMinionBuffTier5NoSpeed";
                                        supportBuffTier = "";

                                        bossBuffTier = "ZalroDexBossBuffTier5Animal";
                                        entityLootTier = "ZalroDexEventLootContainerEntityTier" + eventMod.ToString();

                                        isEventStarted = true;

                                        spawnType = SpawnType.ZombieAnimals;
                                    }
                                }

                                // Only a tier match sets isEventStarted. Otherwise nothing spawns,
                                // and the counters and cooldown stay as they were.
                                if (isEventStarted == true)
                                {
                                    string navIconBossEvent = RebirthVariables.navIconBossEventNoHealth;
                                    string navIconSupportEvent = RebirthVariables.navIconSupportEventNoHealth;

                                    // Minions never get a nav icon. The boss and support icons
                                    // switch to the health versions under the "always" target-bar
                                    // option and become empty when notifications are off.
                                    string navIconMinionEvent = "";
                                    if (RebirthVariables.customTargetBarVisibility == "always")
                                    {
                                        navIconBossEvent = RebirthVariables.navIconBossEvent;
                                        navIconSupportEvent = RebirthVariables.navIconSupportEvent;
                                    }
                                    if(RebirthVariables.customEventsNotification == false)
                                    {
                                        navIconBossEvent = "";
                                        navIconSupportEvent = "";
                                    }

                                    List<int> bossEntityClassIDs = new List<int>();
                                    List<int> supportEntityClassIDs = null;
                                    List<int> minionEntityClassIDs = null;

                                    // The difficulty option shifts the level used to build the
                                    // spawn groups. The tier above was already chosen from the
                                    // progression level.
                                    int playerLevel = __instance.gameStage;

                                    if (RebirthVariables.customEventsDifficulty.ToLower() == "less")
                                    {
                                        // On "less", the level drops by 30, and a negative result
                                        // becomes 10. So a gameStage of 25 gives 10, while 35
                                        // gives 5.
                                        playerLevel = __instance.gameStage - 30;
                                        if (playerLevel < 0)
                                            playerLevel = 10;
                                    }
                                    else if (RebirthVariables.customEventsDifficulty.ToLower() == "more")
                                    {
                                        playerLevel = __instance.gameStage + 50;
                                    }
                                    else if (RebirthVariables.customEventsDifficulty.ToLower() == "random")
                                    {
                                        // On "random", a value drawn between 15 and 75 is added to
                                        // gameStage.
                                        int random = __instance.world.GetGameRandom().RandomRange(15, 75);
                                        playerLevel = __instance.gameStage + random;
                                    }

                                    // Only the zombie-animal groups pass true here to
                                    // GetEntityListInt when picking supports.
                                    bool isZombieAnimalAboveGroundAllowed = false;

                                    if (spawnType == SpawnType.Zombies)
                                    {
                                        // Boss and minion candidates come from the same entity
                                        // group, and the supports from a separate zombie-support
                                        // group.
                                        bossEntityClassIDs = RebirthUtilities.BuildEntityGroup(playerLevel);
                                        supportEntityClassIDs = RebirthUtilities.BuildZombieSupportGroup(playerLevel);
                                        minionEntityClassIDs = RebirthUtilities.BuildEntityGroup(playerLevel);
                                    }
                                    else if (spawnType == SpawnType.ZombieAnimals)
                                    {
                                        bossEntityClassIDs = RebirthUtilities.BuildZombieAnimalBossGroup(playerLevel);
                                        supportEntityClassIDs = RebirthUtilities.BuildZombieAnimalSupportGroup(playerLevel);
                                        minionEntityClassIDs = RebirthUtilities.BuildZombieAnimalGroup(playerLevel);

                                        isZombieAnimalAboveGroundAllowed = true;
                                    }

                                    // The boss list is cleaned with RemoveZombieSupportEntries.
                                    // Both lists must then be non-empty, or nothing spawns.
                                    if (minionEntityClassIDs != null && bossEntityClassIDs != null)
                                    {
                                        bossEntityClassIDs = RebirthUtilities.RemoveZombieSupportEntries(bossEntityClassIDs);

                                        if (minionEntityClassIDs.Count > 0 && bossEntityClassIDs.Count > 0)
                                        {
                                            // A random index is drawn into the boss list. The loop
                                            // below redraws it while the name is excluded.
                                            int totalChosenBoss = __instance.world.GetGameRandom().RandomRange(0, bossEntityClassIDs.Count);

                                            if (spawnType == SpawnType.ZombieAnimals)
                                            {
                                                // Zombie-animal events halve the minion count, from
                                                // 10 to 5.
                                                numMinionSpawns = numMinionSpawns / 2;
                                            }


                                            // On random difficulty the minion count is drawn from
                                            // count up to count plus a second value, which is
                                            // halved again for animals. For zombies that is
                                            // between 10 and 20; for animals, 5 and 5/2 = 2 give a
                                            // value between 5 and 7.
                                            if (RebirthVariables.customEventsDifficulty.ToLower() == "random")
                                            {
                                                int originalCNMSS = numMinionSpawns;
                                                if(spawnType == SpawnType.ZombieAnimals)
                                                {
                                                    originalCNMSS /= 2;
                                                }

                                                int custRand = __instance.world.GetGameRandom().RandomRange(numMinionSpawns, numMinionSpawns + originalCNMSS);
                                                numMinionSpawns = custRand;
                                            }

                                            //Make sure target has valid class names
                                            string bossClass = EntityClass.GetEntityClassName(bossEntityClassIDs[totalChosenBoss]);
                                            // A boss whose class name contains stevecrawler,
                                            // fatcop, zombie016 or kamikaze (ignoring case) is
                                            // redrawn until another class comes up.
                                            while (bossClass.ToLower().Contains("stevecrawler") == true || bossClass.ToLower().Contains("fatcop") == true || bossClass.ToLower().Contains("zombie016") == true || bossClass.ToLower().Contains("kamikaze") == true)
                                            {
                                                totalChosenBoss = __instance.world.GetGameRandom().RandomRange(0, bossEntityClassIDs.Count);
                                                bossClass = EntityClass.GetEntityClassName(bossEntityClassIDs[totalChosenBoss]);
                                            }

                                            // The support class names are joined with commas. Each
                                            // kept support ID is added to bossAdd along with the
                                            // boss, and that list is passed on when choosing
                                            // minions.
                                            string supportClasses = "";
                                            List<int> bossAdd = new List<int>();
                                            bossAdd.Add(bossEntityClassIDs[totalChosenBoss]);
                                            if (supportEntityClassIDs.Count > 0)
                                            {
                                                // GetEntityListInt gets the support candidates, the
                                                // requested count, the boss ID and the animal flag.
                                                List<int> supportEntityIDs = RebirthUtilities.GetEntityListInt(supportEntityClassIDs, numSupportSpawns, bossAdd, isZombieAnimalAboveGroundAllowed);
                                                int totalAdd = 0;
                                                foreach (int eID in supportEntityIDs)
                                                {
                                                    string className = EntityClass.GetEntityClassName(eID);
                                                    // The same four name fragments as for the boss are
                                                    // filtered out of the supports. A filtered entry is
                                                    // neither added to the names nor to bossAdd.
                                                    if (className.ToLower().Contains("stevecrawler") == false && className.ToLower().Contains("fatcop") == false && className.ToLower().Contains("zombie016") == false && className.ToLower().Contains("kamikaze") == false)
                                                    {
                                                        if (totalAdd > 0)
                                                        {
                                                            supportClasses += "," + className;
                                                        }
                                                        else
                                                        {
                                                            supportClasses = className;
                                                        }

                                                        totalAdd++;
                                                        bossAdd.Add(eID);
                                                    }
                                                }
                                            }

                                            // Minion classes come back as one string for a single
                                            // SpawnEntity call, built from the minion list, the
                                            // count and the boss/support IDs.
                                            string minionClasses = RebirthUtilities.GetEntityList(minionEntityClassIDs, numMinionSpawns, bossAdd);

                                            // On a test run, the chosen classes and counts are
                                            // logged and test mode is switched off before
                                            // spawning.
                                            if (RebirthVariables.testEvents == true)
                                            {
                                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK EVENTS, bossClass: " + bossClass);
                                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK EVENTS, supportClasses: " + supportClasses);
                                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK EVENTS, numSupportSpawns: " + numSupportSpawns.ToString());
                                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK EVENTS, minionClasses: " + minionClasses);
                                                Log.Out("EntityPlayerLocalPatches-OnUpdateLive CHECK EVENTS, numSpawns: " + numMinionSpawns.ToString());

                                                RebirthVariables.testEvents = false;
                                                RebirthVariables.testEventsCategory = 0;
                                            }

                                            // The boss spawns with a 1.5 scale-like float, the
                                            // per-perk loot container, the boss icon and the boss
                                            // buff tier.
                                            RebirthUtilities.SpawnEntity(__instance.entityId, bossClass, 1, "", "", "40", "static", "1", "", 1.5f, -1, true, false, true, __instance.entityId, -1, "", 1, 0, 40, 1, 0, 2, -1, "", entityLootTier, 1, navIconBossEvent, bossBuffTier);
                                            // Supports spawn only when the tier requires them and
                                            // at least one support name survived the filter.
                                            if (isZombieSpawnRequired == true && supportClasses != "")
                                            {
                                                if (spawnType == SpawnType.Zombies)
                                                {
                                                    // Zombie supports are sent with a count of 1 and 1
                                                    // in the argument after it. Animal supports keep
                                                    // their count (1 or 2) and pass 0 there.
                                                    numSupportSpawns = 1;
                                                    RebirthUtilities.SpawnEntity(__instance.entityId, supportClasses, 1, "", "", "40", "static", "1", "", 1.25f, -1, true, false, true, __instance.entityId, -1, "", -1, 0, 40, numSupportSpawns, 1, 99, -1, "", "ZombieLeaderTier1EntityLootContainer", 1, navIconSupportEvent, supportBuffTier);
                                                }
                                                else
                                                {
                                                    RebirthUtilities.SpawnEntity(__instance.entityId, supportClasses, 1, "", "", "40", "static", "1", "", 1.25f, -1, true, false, true, __instance.entityId, -1, "", -1, 0, 40, numSupportSpawns, 0, 99, -1, "", "ZombieLeaderTier1EntityLootContainer", 1, navIconSupportEvent, supportBuffTier);
                                                }
                                            }
                                            // All minions go in one call with numMinionSpawns as
                                            // the count, no icon and the minion buff tier.
                                            RebirthUtilities.SpawnEntity(__instance.entityId, minionClasses, 1, "", "", "40", "static", "1", "", 1f, -1, true, false, true, __instance.entityId, -1, "", -1, 0, 40, numMinionSpawns, 0, -1, -1, "", "", 1, navIconMinionEvent, minionBuffTier);

                                            // The event counter goes up only after a successful
                                            // spawn. It is compared with maxSimultaneousEvents on
                                            // later passes, until it is reset outside the allowed
                                            // hours.
                                            numEvents++;
                                            __instance.Buffs.SetCustomVar("$ZalroDexNumEvents", numEvents);
                                            // The new total cooldown comes from the progression
                                            // level and the frequency multiplier. The 10-second
                                            // countdown above then has to bring it back to 0
                                            // before another event.
                                            __instance.Buffs.SetCustomVar("$ZalroDexEventTotalCooldown", RebirthUtilities.GetEventCooldown(gamestage, gamestageMultiplier));
                                        }
                                    }
                                }
                            }
                        }
                        else if (nightCheck == false)
                        {
                            // Outside the allowed hours, the started-event count and the remaining
                            // cooldown are both cleared, so the next allowed window starts fresh.
                            __instance.Buffs.SetCustomVar("$ZalroDexNumEvents", 0f);
                            __instance.Buffs.SetCustomVar("$ZalroDexEventTotalCooldown", 0f);
                        }
                    }
                    // The stamp is written on every pass, including horde nights, frames outside
                    // the allowed hours and blocked rolls.
                    __instance.Buffs.SetCustomVar("$ZalroDexEventCheck", Time.time);
                }
            }

            // Every path ends here or at an earlier return true, so the game's own OnUpdateLive
            // runs every frame.
            return true;
                
        }
    }
}
