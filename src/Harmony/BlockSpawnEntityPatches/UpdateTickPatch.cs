/*
 * Replaces the trader spawner block's tick on the server so that one trader of the block's class
 * stays at the spawner. Depending on ScenarioSkip, some trader spawners are skipped. Otherwise the
 * spawner spawns a trader when none is within reach, pulls a single stray trader back, or unloads
 * the extras that wandered off. Every path past the first checks reschedules the block 320 ticks
 * later, so the check repeats.
 */
using System;
using HarmonyLib;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Harmony.BlockSpawnEntityPatches
{
    [HarmonyPatch(typeof(BlockSpawnEntity))]
	[HarmonyPatch("UpdateTick")]
    public class UpdateTickPatch
    {
        /// <summary>
        /// Distance from the block's corner within which a trader counts as in place. The spawn
        /// point, offset by (0.5, 0.25, 0.5), lies 0.75 from that corner, so a fresh spawn is
        /// inside.
        /// </summary>
        private const float _maxDist = 2f;
        public static bool Prefix(BlockSpawnEntity __instance, ref bool __result, WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue, bool _bRandomTick, ulong _ticksIfLoaded, GameRandom _rnd)
        {
            __result = false;
            // Clients neither run nor reschedule the spawner; __result is false on every path.
            if (!ConnectionManager.Instance.IsServer)
            {
                return false;
            }
            if (__instance.spawnClasses.Length == 0)
            {
                Log.Error("Harmony-BlockSpawnEntity:Block definition '" + _blockValue.Block.GetBlockName() + "' missing property SpawnClass values in entityclasses.xml");
                return false;
            }
            if (!GameManager.Instance.IsEditMode())
            {
                //if scheduled traders are disabled
                //if it's a default named trader and scenarios are off -OR- it's a custom named trader but not poppy's POI and scenario are off -OR- it's a custom named trader and poppy's poi but scenarios are on
                string className = __instance.spawnClasses[_blockValue.meta % __instance.spawnClasses.Length];
                // The class is chosen by meta modulo the class count; for example, meta 5 with two
                // classes picks index 1. Class names are compared in lower case.
                bool isDefaultTrader = _blockValue.Block.blockName == "spawnTraderRebirth" && (className.ToLower() != "briston_poi_fr" && !className.ToLower().Contains("tradermercenary_poi"));
                bool isCustomTrader = _blockValue.Block.blockName == "spawnCustomTraderRebirth" && !className.ToLower().Contains("poppy_poi_");
                bool isCustomTraderPoppy = _blockValue.Block.blockName == "spawnCustomTraderRebirth" && className.ToLower().Contains("poppy_poi_");
                if((RebirthUtilities.ScenarioSkip() && (isDefaultTrader || isCustomTrader)) || (!RebirthUtilities.ScenarioSkip() && isCustomTraderPoppy))
                {
                    _world.GetWBT().AddScheduledBlockUpdate(0, _blockPos, __instance.blockID, 320UL);
                    return false;
                }

                // The box is 25 units per side and centred on the block, so it covers 12.5 units
                // along each axis.
                List<Entity> entities = GameManager.Instance.World.GetEntitiesInBounds(null, new Bounds(_blockPos.ToVector3(), Vector3.one * 25f));
                int eClassID = EntityClass.FromString(className);
                List<Entity> eTraderList = entities.FindAll((Entity e) => e.entityClass == eClassID);
                if (eTraderList.Count == 0) //no trader in city, spawn new one
                {
                    ChunkCluster chunkCluster = _world.ChunkClusters[_clrIdx];
                    // With the chunk not loaded, the method returns without rescheduling.
                    if (chunkCluster == null || chunkCluster.GetChunkFromWorldPos(_blockPos) == null)
                    {
                        return false;
                    }
                    Vector3 position = _blockPos.ToVector3() + new Vector3(0.5f, 0.25f, 0.5f);
                    // Yaw is 90 degrees per step of the low two rotation bits: rotation 6 gives 6
                    // & 3 = 2, which is 180 degrees.
                    Vector3 rotation = new Vector3(0f, (float)(90 * (_blockValue.rotation & 3)), 0f);
                    Entity entity = EntityFactory.CreateEntity(eClassID, position, rotation);
                    entity.SetSpawnerSource(EnumSpawnerSource.StaticSpawner);
                    GameManager.Instance.World.SpawnEntityInWorld(entity);
                }
                else if (eTraderList.Count == 1) //one trader, teleport back to city if they go out of bounds
                {
                    Entity entity = eTraderList[0];
                    float dist = Vector3.Distance(_blockPos.ToVector3(), entity.position);
                    if (dist > _maxDist)
                    {
                        entity.SetPosition(_blockPos.ToVector3() + new Vector3(0.5f, 0.25f, 0.5f), true);
                        entity.SetRotation(new Vector3(0f, (float)(90 * (_blockValue.rotation & 3)), 0f));
                    }
                }
                else if (eTraderList.Count >= 2) //more than one trader, remove traders out of bounds, if all are within bounds ignore
                { 
                    // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                    // Traders within _maxDist all stay, even when there are several.
                    for (int i = eTraderList.Count - 1; i >= 0; i--)
                    {
                        Entity entity = eTraderList[i];
                        float dist = Vector3.Distance(_blockPos.ToVector3(), entity.position);
                        if (dist > _maxDist)
                        {
                            entity.MarkToUnload();
                            eTraderList.RemoveAt(i);
                        }
                    }
                }
            }
            _world.GetWBT().AddScheduledBlockUpdate(0, _blockPos, __instance.blockID, 320UL);
            return false;
        }
    }
}
