/*
 * Repeats the HasAnim animator and Audio switching when a workstation checks its particles. Unlike
 * OnBlockEntityTransformAfterActivatedPatch, it fetches the block entity from the chunk cluster at
 * the block position instead of receiving it. Zero meta means off and any other value means on, so
 * both paths leave the model in the same state. Returning true lets the original checkParticles
 * run afterwards.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockWorkstationPatches
{
    [HarmonyPatch(typeof(BlockWorkstation))]
    [HarmonyPatch("checkParticles")]
    public class checkParticlesPatch
    {
        // animation moving from arrow component to parent component
        public static bool Prefix(BlockWorkstation __instance, WorldBase _world, int _clrIdx, Vector3i _blockPos, BlockValue _blockValue)
        {
            if (_blockValue.Block.Properties.Values.ContainsKey("HasAnim"))
            {
                BlockEntityData blockEntity = _world.ChunkClusters[_clrIdx].GetBlockEntity(_blockPos);

                // A missing block entity, or one whose transform is not built yet, leaves the
                // animators and audio untouched.
                if (blockEntity != null)
                {
                    if (blockEntity.bHasTransform)
                    {
                        Animator[] animators = blockEntity.transform.GetComponentsInChildren<Animator>();
                        if (animators != null)
                        {
                            for (int i = animators.Length - 1; i >= 0; i--)
                            {
                                Animator animator = animators[i];
                                // Enabling comes first, so a disabled animator still reacts: meta
                                // 1 sets isOn true and meta 0 sets it false.
                                animator.enabled = true;
                                if (_blockValue.meta != 0)
                                {
                                    animator.enabled = true;
                                    animator.SetBool("isOn", true);
                                }
                                else if (_blockValue.meta == 0)
                                {
                                    animator.SetBool("isOn", false);
                                }
                            }
                        }
                        // The Audio child is active only while meta is nonzero.
                        Transform _audio = GameUtils.FindDeepChild(blockEntity.transform, "Audio");
                        if (_audio != null)
                        {
                            if (_blockValue.meta != 0)
                            {
                                _audio.gameObject.SetActive(true);
                            }
                            else
                            {
                                _audio.gameObject.SetActive(false);
                            }
                        }

                    }
                }

            }
            return true;
        }
    }
}
