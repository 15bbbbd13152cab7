/*
 * Replaces four game routines through Harmony prefixes that return false so the originals are
 * skipped, except GetStage, which lets the original run for callers other than
 * AIWanderingHordeSpawner. StartSpawning rolls whether the next wandering horde is a herd and how
 * long it lasts, keeps those and a gamestage in shared RebirthVariables fields, and then either
 * reschedules or adds an AIWanderingHordeSpawner. That spawner's stage lookups are pinned to the
 * first stage definition. Party spawners set up their next group only after the current one is
 * fully spawned and its interval has elapsed. UpdateHorde moves each controlled zombie from
 * pitstop to wandering to the end stop.
 */
using HarmonyLib;
using Platform;
using UnityEngine;

namespace Harmony.AIWanderingHordeSpawnerPatches
{
    [HarmonyPatch(typeof(AIDirectorWanderingHordeComponent))]
    [HarmonyPatch("StartSpawning")]
    public class StartSpawningPatch
    {
        /// <summary>
        /// Takes over StartSpawning entirely. It resets the herd flags and herd start time on every
        /// call, even when the spawn is later postponed or cancelled, so other code reading
        /// RebirthVariables sees a fresh herd roll per attempt.
        /// </summary>
        public static bool Prefix(AIDirectorWanderingHordeComponent __instance, AIWanderingHordeSpawner.SpawnType _spawnType)
        {
            RebirthVariables.isWHSpawned = false;
            RebirthVariables.stopWHSpawns = false;
            RebirthVariables.herdStartTime = Time.time;
            // float.Parse throws if the configured probability text is not numeric, which aborts
            // the whole prefix before any spawn bookkeeping happens.
            float herdProb = float.Parse(RebirthVariables.customWanderingHordeHerdProb);
            //Create a chance that wandering hord will spawn together instead of being split into packs
            int randomHerdPercent = UnityEngine.Random.Range(1, 100);
            // Random.Range with int bounds excludes the upper bound, so the roll is 1 to 99. With
            // a probability of 25, rolls 1 to 25 make a herd.
            RebirthVariables.isHerd = randomHerdPercent <= herdProb;
            // forceHerd is a one-shot override: it wins over the roll and is cleared so only this
            // spawn attempt is forced.
            if (RebirthVariables.forceHerd)
            {
                RebirthVariables.isHerd = true;
                RebirthVariables.forceHerd = false;
            }
            int hordeDurDefault = RebirthVariables.customWanderingHordeHerdDur;
            // The duration is the configured value times 60, plus or minus 30. For example, a
            // setting of 5 gives Random.Range(270, 330), so 270 to 329.
            RebirthVariables.herdDuration = UnityEngine.Random.Range((hordeDurDefault * 60) - 30, (hordeDurDefault * 60) + 30);
            AIDirector.LogAI("Wandering StartSpawning {0}", new object[]{_spawnType});
            __instance.CleanupType(_spawnType);
            bool hasLivingPlayer = false;
            // Only needs one tracked player who is not dead. Finding one stops the scan early.
            DictionaryList<int, AIDirectorPlayerState> trackedPlayers = __instance.Director.GetComponent<AIDirectorPlayerManagementComponent>().trackedPlayers;
            for (int index = 0; index < trackedPlayers.list.Count; ++index)
            {
                if (!trackedPlayers.list[index].Dead)
                {
                    hasLivingPlayer = true;
                    break;
                }
            }
            if (!hasLivingPlayer)
            {
                AIDirector.LogAI("Spawn {0}, no living players, wait 4 hours", new object[]{_spawnType});
                // The same scale as below, where each waited hour adds 1000 world time, so 4000 is
                // a four-hour delay.
                __instance.SetNextTime(_spawnType, __instance.Director.World.worldTime + 4000UL);
            }
            else
            {
                System.Collections.Generic.List<AIDirectorPlayerState> _playerTargets = new System.Collections.Generic.List<AIDirectorPlayerState>();
                UnityEngine.Vector3 _pos;
                UnityEngine.Vector3 _endPosition;
                UnityEngine.Vector3 _dirToTravel;
                // FindTargets fills the start, end and travel direction and the target list. A
                // nonzero return is a number of hours to wait instead of spawning now.
                uint hoursToWait = __instance.FindTargets(out _pos, out _endPosition, out _dirToTravel, _playerTargets);
                if (hoursToWait != 0U)
                {
                    AIDirector.LogAI("Spawn {0}, find targets, wait {1} hours", new object[]{_spawnType, hoursToWait});
                    __instance.SetNextTime(_spawnType, __instance.Director.World.worldTime + 1000UL * hoursToWait);
                }
                else
                {

                    // Screamers are counted inside a box centred on the horde start: 150 either
                    // side horizontally (300 wide) and 50 above and below.
                    int range = 150;
                    //Check for nighttime (or sleeper . . . ) screamers.  Having both escalates too quickly
                    var listOfScreamers = GameManager.Instance.World.GetEntitiesInBounds(typeof(EntityZombieScreamerRebirth), BoundsUtils.BoundsForMinMax((float)_pos.x - range, (float)_pos.y - 50, (float)_pos.z - range, (float)_pos.x + range, (float)_pos.y + 50, (float)_pos.z + range), new System.Collections.Generic.List<Entity>());

                    int screamerCount = 0;
                    if((listOfScreamers.Count >= 1))
                    {
                        for(int i = 0; i < listOfScreamers.Count; ++i)
                        {
                            EntityZombieScreamerRebirth screamer = ((EntityZombieScreamerRebirth)listOfScreamers[i]);
                            if (screamer.IsDead() == false)
                            {
                                screamerCount++;
                            }
                        }
                    }

                    // A herd with any living screamer nearby is cancelled outright. No spawner is
                    // added and ChooseNextTime is not called, and stopWHSpawns plus a zero
                    // duration are left for other code to read. Screamers alone, without a herd
                    // roll, do not block the spawn.
                    if (screamerCount > 0 && RebirthVariables.isHerd)
                    {
                        Log.Out("AIDirectorChunkEventComponentPatches-SpawnScouts CAN'T START AN OUTBREAK WHILE SCREAMERS ARE STILL ACTIVE");
                        RebirthVariables.isHerd = false;
                        RebirthVariables.stopWHSpawns = true;
                        RebirthVariables.herdDuration = 0;
                    }
                    else
                    {
                        // The next spawn time is scheduled only on this path. The postponed
                        // branches set it themselves through SetNextTime, and the screamer cancel
                        // leaves it untouched.
                        __instance.ChooseNextTime(_spawnType);
                        // The horde spawns for the highest gamestage among its target players.
                        RebirthVariables.wanderingHordeGameStage = System.Linq.Enumerable.Max(_playerTargets, target => target.Player.gameStage);
                        // The spawner is created with no arrival callback and an end time 12000
                        // world time after now, and starts from the positions FindTargets
                        // produced.
                        __instance.spawners.Add(new AIWanderingHordeSpawner(__instance.Director, _spawnType, (AIWanderingHordeSpawner.HordeArrivedDelegate)null, _playerTargets, __instance.Director.World.worldTime + 12000UL, _pos, _endPosition, _dirToTravel));
                    }
                }
            }
            // Returning false skips the original StartSpawning, so this body is the whole
            // behaviour.
            return false;
        }
    }

    //Making sure we are grabbing proper game stage
    [HarmonyPatch(typeof(GameStageDefinition))]
    [HarmonyPatch("GetStage")]
    public class GetStagePatch
    {
        /// <summary>
        /// GetStage normally maps the stage argument to a definition. Here, for the wandering horde
        /// spawner, the argument is ignored and a fixed entry is returned, so horde composition
        /// does not scale with the stage passed in.
        /// </summary>
        public static bool Prefix(GameStageDefinition __instance , ref GameStageDefinition.Stage __result , int stage)
        {
            //Calling method count sometimes caused an index error
            if (new System.Diagnostics.StackTrace().FrameCount > 5)
            {
                // Frame 5 is taken as the caller of interest, and the FrameCount check above
                // guards GetFrame(5). When the stack has 5 or fewer frames, the caller check is
                // skipped and the code falls through to the first stage directly.
                System.Reflection.MethodBase callingMethod = new System.Diagnostics.StackTrace().GetFrame(5).GetMethod();
                string callingClassName = callingMethod.ReflectedType.Name;

                // Returning true hands the call back to the original GetStage, so only the horde
                // spawner's lookups are changed.
                if (callingClassName != "AIWanderingHordeSpawner")
                {
                    return true;
                }
                // An empty stage list yields null rather than indexing stages[0].
                if (__instance.stages.Count < 1)
                {
                    __result = null;
                    return false;
                }
            }
            //always return the first stage.  It is always going to be the lowest gamestage
            __result = __instance.stages[0];
            return false;
        }
    }

    //Control num of zombies for Wandering Hordes.  Sometimes they get stuck on the number
    [HarmonyPatch(typeof(AIDirectorGameStagePartySpawner))]
    [HarmonyPatch("Tick")]
    public class TickPatch
    {
        /// <summary>
        /// Replaces Tick for party spawners. This version does not spawn entities. It only decides
        /// when to set up the next group and reports whether a group is still active.
        /// </summary>
        public static bool Prefix(AIDirectorGameStagePartySpawner __instance, ref bool __result, double _deltaTime)
        {
            if (__instance.spawnGroup != null)
            {
                bool shouldSetup = false;
                // While fewer than numToSpawn have spawned, the interval is not counted down. The
                // wait between groups only starts once the current group is complete.
                if (__instance.spawnCount >= __instance.numToSpawn)
                {
                    __instance.interval -= _deltaTime;
                    shouldSetup = __instance.interval <= 0.0;
                }
                if (shouldSetup)
                {
                    // SetupGroup may set spawnGroup to null when nothing is left. That is what
                    // makes the result below false and ends the spawner.
                    __instance.SetupGroup();
                }
            }
            // True keeps the spawner ticking, and false lets the caller treat it as finished.
            __result = __instance.spawnGroup != null;
            return false;
        }
    }

    //Get the "critters" in the proper state if they are too far behind
    [HarmonyPatch(typeof(AIWanderingHordeSpawner))]
    [HarmonyPatch("UpdateHorde")]
    public class UpdateHordePatch
    {
        /// <summary>
        /// Replaces UpdateHorde. It walks the command list by index, and removal shifts later
        /// entries down, so the index only advances when the current entry stays.
        /// </summary>
        public static bool Prefix(AIWanderingHordeSpawner __instance, float dt)
        {
            for (int index = 0; index < __instance.commandList.Count;)
            {
                AIWanderingHordeSpawner.ZombieCommand command = __instance.commandList[index];
                bool hasAttackTarget = false;
                bool hasOther = false;
                // Only dead zombies leave control here, because hasAttackTarget is false at this
                // point.
                bool removeFromControl = command.Enemy.IsDead() | hasAttackTarget;
                if (!removeFromControl)
                {
                    if (command.Command == AIWanderingHordeSpawner.ECommand.ToPitStop || command.Command == AIWanderingHordeSpawner.ECommand.ToEndStop)
                    {
                        // While the zombie still has an investigate position, it is refreshed
                        // toward the same target so it keeps moving. Once the position is cleared,
                        // a pitstop command switches to wandering.
                        if (command.Enemy.HasInvestigatePosition)
                        {
                            command.Enemy.SetInvestigatePosition(command.TargetPos, 6000, false);
                        }
                        else if (command.Command == AIWanderingHordeSpawner.ECommand.ToPitStop)
                        {
                            AIDirector.LogAIExtra("Wandering horde zombie '" + command.Enemy?.ToString() + "' reached pitstop. Wander around for awhile");

                            // The wander time is 90 plus four times the director's random float,
                            // for roughly 90 to 94 seconds of wandering at the pitstop.
                            command.WanderTime = 90 + __instance.director.random.RandomFloat * 4;
                            
                            command.Command = AIWanderingHordeSpawner.ECommand.Wander;
                        }
                    }
                    else
                    {
                        // The despawn timer is reset every update while wandering, so wandering
                        // zombies are kept alive until they head for the end stop.
                        command.WanderTime -= dt;
                        command.Enemy.ResetDespawnTime();
                        // A zombie that is fighting keeps wandering even after its timer runs out,
                        // and it leaves only once it has no attack target.
                        if (command.WanderTime <= 0.0 && command.Enemy.GetAttackTarget() == null)
                        {
                            AIDirector.LogAIExtra("Wandering horde zombie '" + command.Enemy?.ToString() + "' wandered long enough. Going to endstop");
                            command.Command = AIWanderingHordeSpawner.ECommand.ToEndStop;
                            // The end target is a random point within 6 units of the spawner's end
                            // position. Clearing IsHordeZombie releases the zombie from horde
                            // handling while it stays in the command list.
                            command.TargetPos = AIWanderingHordeSpawner.RandomPos(__instance.director, __instance.endPos, 6f);
                            command.Enemy.SetInvestigatePosition(command.TargetPos, 6000, false);
                            command.Enemy.IsHordeZombie = false;
                        }
                    }
                }
                if (removeFromControl)
                {
                    string maybe = "";
                    if (hasOther)
                    {
                        maybe = " / HAS OTHER";
                    }
                    if (hasAttackTarget)
                    {
                        maybe = " / HAS ATTACK TARGET";
                    }
                    AIDirector.LogAIExtra("Wandering horde zombie '" + command.Enemy?.ToString() + "' removed from control" + maybe);
                    // The horde flags are cleared before removal so the zombie behaves as an
                    // ordinary entity afterwards.
                    command.Enemy.IsHordeZombie = false;
                    command.Enemy.bIsChunkObserver = false;
                    __instance.commandList.RemoveAt(index);
                }
                else
                {
                    ++index;
                }
            }

            return false;
        }
    }
}
