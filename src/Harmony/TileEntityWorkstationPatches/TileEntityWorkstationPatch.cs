/*
 * Extends the workstation tile entity in two ways. A constructor postfix gives each workstation a
 * 16-slot output array. An update-tick postfix does extra work while a screamer signal block is
 * burning: it spawns a screamer and buffs every player and Rebirth NPC nearby. A single static
 * timestamp limits how often that happens.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Harmony.TileEntityWorkstationPatches
{
    [HarmonyPatch(typeof(TileEntityWorkstation))]
    [HarmonyPatch(MethodType.Constructor)]
    [HarmonyPatch(new[] {typeof(Chunk)})]
    public static class TileEntityWorkstationConstructor
    {
        // Runs after the constructor that takes a Chunk, so the 16 empty slots replace whatever
        // output array the constructor built.
        public static void Postfix(ref ItemStack[] ___output)
        {
            ___output = ItemStack.CreateArray(16);
        }
    }


    [HarmonyPatch(typeof(TileEntityWorkstation))]
    [HarmonyPatch("UpdateTick")]
    public class UpdateTickPatch
    {
        public static void Postfix(TileEntityWorkstation __instance, World world)
        {
            if (__instance.IsBurning)
            {
                // Only blocks whose name contains this text are affected; all other burning
                // workstations are left alone.
                if (__instance.blockValue.Block.GetBlockName().Contains("ZalroDexScreamerSignalTier"))
                {
                    // RebirthVariables.screamerCheck is one static value shared by every matching
                    // station. Across all of them combined, this block runs at most once every 10
                    // seconds of game time.
                    if (Time.time - RebirthVariables.screamerCheck > 10f)
                    {
                        RebirthVariables.screamerCheck = Time.time;

                        RebirthUtilities.SpawnScreamer((Vector3)__instance.ToWorldPos(), 0);

                         //FIND PLAYERS WITHIN BOUNDS

                        Vector3i vec3 = __instance.ToWorldPos();
                        // The search box reaches 150 blocks each way horizontally and 50 up and
                        // down, so it is 300 by 100 by 300 blocks around the station.
                        int size = 150;

                        List<Entity> entities = world.GetEntitiesInBounds(typeof(EntityPlayer), BoundsUtils.BoundsForMinMax((float)(vec3.x - size), (float)(vec3.y - 50), (float)(vec3.z - size), (float)(vec3.x + size), (float)(vec3.y + 50), (float)(vec3.z + size)), new List<Entity>());
                        for (int i = 0; i < entities.Count; i++)
                        {
                            var player = (EntityPlayer)entities[i];
                            if (player != null)
                                player.Buffs.AddBuff("ZalroDexScreamerSignalActive");
                        }

                       // The same box is searched a second time for Rebirth NPCs, so they get the
                       // same buff as the players.
                       entities = world.GetEntitiesInBounds(typeof(EntityNPCRebirth), BoundsUtils.BoundsForMinMax((float)(vec3.x - size), (float)(vec3.y - 50), (float)(vec3.z - size), (float)(vec3.x + size), (float)(vec3.y + 50), (float)(vec3.z + size)), new List<Entity>());
                        for (int i = 0; i < entities.Count; i++)
                        {
                            var eaRebirth = (EntityNPCRebirth)entities[i];
                            if (eaRebirth != null)
                                eaRebirth.Buffs.AddBuff("ZalroDexScreamerSignalActive");
                        }
                    }
                }
            }
        }
    }
}
