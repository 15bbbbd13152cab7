using HarmonyLib;
using Platform;
using UnityEngine;

namespace Harmony.AudioObjectPatches
{
    [HarmonyPatch(typeof(AudioObject))]
    [HarmonyPatch("Init")]
    public class InitPatch
    {
        /// <summary>
        /// Creates one runtime AudioSource per clip; in scenarios the daybreak, nightfall and
        /// bloodmoon one-shots are skipped.
        /// </summary>
        public static bool Prefix(AudioObject __instance)
        {
            AudioClip[] clips = __instance.audioClips;

            foreach (AudioClip clip in clips)
            {
                if (RebirthUtilities.ScenarioSkip() && clip != null)
                {
                    if (clip.name == "a_daybreak_oneshot" || clip.name == "a_nightfall_oneshot" || clip.name == "a_bloodmoon_oneshot")
                    {
                        continue;
                    }
                }
                if (clip != null)
                {
                    AudioSource audioSource = UnityEngine.Object.Instantiate(__instance.masterAudioSource);
                    // Constant sounds loop under the manager and start inactive; the rest go under
                    // sourceSounds.
                    if (__instance.playOrder == AudioObject.PlayOrder.Constant)
                    {
                        audioSource.transform.parent = EnvironmentAudioManager.Instance.transform;
                        audioSource.loop = true;
                        audioSource.gameObject.SetActive(false);
                    }
                    else
                    {
                        audioSource.transform.parent = EnvironmentAudioManager.sourceSounds.transform;
                    }
                    audioSource.clip = clip;
                    audioSource.name = clip.name;
                    audioSource.volume = 0f;
                    audioSource.outputAudioMixerGroup = __instance.audioMixerGroup;
                    __instance.runtimeAudioSrcs.Add(audioSource);
                }
            }
            // Clips are dropped after use, so a second Init call creates no further sources.
            __instance.audioClips = null;
            if (__instance.trigger != AudioObject.Trigger.ParticleTrigger)
            {
                return false;
            }

            // Only particle-triggered sounds get a first repeat time, a random number of seconds
            // in repeatFreqRange.
            __instance.repeatTime = Time.time + Audio.Manager.random.RandomRange(__instance.repeatFreqRange.x, __instance.repeatFreqRange.y);
            return false;
        }
    }
}
