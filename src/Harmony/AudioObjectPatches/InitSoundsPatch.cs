/*
 * Rebuilds the environment audio setup in place of InitSounds. It concatenates the seven per-biome
 * sound arrays into one list in a fixed order, then registers each sound under every biome it
 * lists as valid and initialises it. The "Birds_Loops" sound is dropped when
 * RebirthUtilities.ScenarioSkip() is true. Afterwards it points the from and to loop lists at the
 * current biomes' lists and marks initialisation done.
 */
using HarmonyLib;

namespace Harmony.AudioObjectPatches
{
    [HarmonyPatch(typeof(EnvironmentAudioManager))]
    [HarmonyPatch("InitSounds")]
    public class InitSoundsPatch
    {
        public static bool Prefix(EnvironmentAudioManager __instance)
        {
            // The combined array is sized to the sum of all seven lengths. Each loop below fills
            // the next slots, so with 3 mixed and 2 forest sounds the mixed ones land at 0 to 2
            // and the forest ones at 3 to 4.
            AudioObject[] allSounds = new AudioObject[__instance.mixedBiomeSounds.Length + __instance.forestOnlyBiomeSounds.Length + __instance.snowOnlyBiomeSounds.Length + __instance.desertOnlyBiomeSounds.Length + __instance.wastelandOnlyBiomeSounds.Length + __instance.waterOnlyBiomeSounds.Length + __instance.burnt_forestOnlyBiomeSounds.Length];
            int index = 0;
            AudioObject[] sounds = __instance.mixedBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.forestOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.snowOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.desertOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.wastelandOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.waterOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            sounds = __instance.burnt_forestOnlyBiomeSounds;
            foreach (AudioObject sound in sounds)
            {
                allSounds[index++] = sound;
            }
            int triggerCount = 0;
            AudioObject[] audioObjects = allSounds;
            foreach (AudioObject audioObject in audioObjects)
            {
                if (RebirthUtilities.ScenarioSkip())
                {
                    // A skipped sound is neither added to any biome list nor initialised.
                    if (audioObject.name == "Birds_Loops")
                    {
                        continue;
                    }
                }
                foreach (BiomeDefinition.BiomeType validBiome in audioObject.validBiomes)
                {
                    // The biome enum's integer value indexes audioBiomes directly. A sound valid
                    // in two biomes is added to both lists.
                    int biomeIndex = (int)validBiome;
                    __instance.audioBiomes[biomeIndex].Add(audioObject);
                    if (audioObject.trigger == AudioObject.Trigger.LongTermTrigger || audioObject.trigger == AudioObject.Trigger.OneShot)
                    {
                        triggerCount++;
                    }
                }
                audioObject.Init();
            }
            // These must come after the registration loop so they reference the filled per-biome
            // lists.
            __instance.fromBiomeLoops = __instance.audioBiomes[(int)__instance.fromBiome];
            __instance.toBiomeLoops = __instance.audioBiomes[(int)__instance.toBiome];
            __instance.soundsInitDone = true;
            return false;
        }
    }
}
