/*
 * Sets the Animators and the Audio child of blocks with a HasAnim property from the block's meta
 * once the block entity's transform is set up after activation. A nonzero meta sets isOn true and
 * activates Audio, while zero clears both. The prefix returns true so the original still runs, and
 * checkParticlesPatch applies the same state on the workstation path.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.BlockWorkstationPatches
{
    [HarmonyPatch(typeof(Block))]
    [HarmonyPatch("OnBlockEntityTransformAfterActivated")]
    public class OnBlockEntityTransformAfterActivatedPatch
    {
        // animation moving from arrow component to parent component
        public static bool Prefix(WorldBase _world, Vector3i _blockPos, int _cIdx, BlockValue _blockValue, BlockEntityData _ebcd)
        {
            // Nothing changes without a HasAnim property, a block entity, or a built transform.
            if (_blockValue.Block.Properties.Values.ContainsKey("HasAnim"))
            {
                if (_ebcd != null)
                {
                    if (_ebcd.bHasTransform)
                    {
                        // Unity's GetComponentsInChildren includes the root and skips inactive
                        // children. Each animator is enabled before isOn is written, so one that
                        // was switched off still takes the new state.
                        Animator[] animators = _ebcd.transform.GetComponentsInChildren<Animator>();
                        if (animators != null)
                        {
                            for (int i = animators.Length - 1; i >= 0; i--)
                            {
                                Animator animator = animators[i];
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
                        Transform _audio = GameUtils.FindDeepChild(_ebcd.transform, "Audio");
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
