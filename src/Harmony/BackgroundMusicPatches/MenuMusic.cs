/*
 * Takes over the background music player through Harmony prefixes. Start gives it its own looping
 * AudioSource, kept in RebirthVariables together with the fade state. Update runs every frame as a
 * state machine keyed on the current clip's name and on RebirthVariables.musicMode. The game's
 * default menu clip triggers loading 23 menu songs and a scratch sting. The sting leads to a
 * random "Rekt" clip and then to random menu songs drawn from a queue without repeats. While the
 * game runs, musicMode values 0 to 5 drive cassette playback, skipping, stopping and volume steps.
 * Each frame then advances the fade, computes the final volume, and stops or restarts the source
 * as needed.
 */
using UnityEngine;
using HarmonyLib;
using System.Collections.Generic;

namespace Harmony.BackgroundMusicPatches
{
    public class MenuMusic
    {

        public static AudioType MyMusicType = AudioType.OGGVORBIS;

        public static List<int> musicLeft = new List<int>();
        [HarmonyPatch(typeof(BackgroundMusicMono))]
        [HarmonyPatch("Start")]
        public class StartPatch
        {
            /// <summary>
            /// Start is replaced so the music comes from a new AudioSource stored in
            /// RebirthVariables.audioSource. Update depends on that field being set, so Start must
            /// have run before the first Update.
            /// </summary>
            public static bool Prefix(BackgroundMusicMono __instance)
            {
                AudioListener[] listeners = UnityEngine.Object.FindObjectsOfType<AudioListener>();
                for (int i = 0; i < listeners.Length; i++)
                {
                    if (listeners[i].enabled)
                    {
                        // The music object is moved to the first enabled listener so positional
                        // attenuation does not reduce it.
                        __instance.transform.position = listeners[i].transform.position;
                        break;
                    }
                }
                // The overall volume preference is capped at 1 before being applied to the global
                // listener volume.
                AudioListener.volume = Mathf.Min(GamePrefs.GetFloat(EnumGamePrefs.OptionsOverallAudioVolumeLevel), 1);

                RebirthVariables.audioSource = __instance.gameObject.AddComponent<AudioSource>();
                // The source starts nearly silent at 0.01. Update derives the real volume from
                // currentVolume and the preferences on every frame.
                RebirthVariables.audioSource.volume = RebirthVariables.currentVolume = 0.01f;
                RebirthVariables.audioSource.clip = GameManager.Instance.BackgroundMusicClip;
                RebirthVariables.audioSource.loop = true;
                RebirthVariables.audioSource.Play();
                return false;
            }
        }

        [HarmonyPatch(typeof(BackgroundMusicMono))]
        [HarmonyPatch("Update")]
        public class Update
        {
            /// <summary>
            /// This queue holds song numbers 1 to 23 that have not yet played. Each pick removes
            /// its number, and the queue is refilled once empty, so songs do not repeat within a
            /// cycle.
            /// </summary>
            private static List<int> musicLeft = new List<int>();
            private static bool Prefix(BackgroundMusicMono __instance)
            {

                // Without a GameManager the original Update runs instead, since the world and
                // preferences read below are not available.
                if (GameManager.Instance == null)
                {
                    return true;
                }

                float newVolume;

                // The game's own menu clip is still assigned only on the first pass after Start.
                // That pass loads all 23 menu clips into slots 0 to 22, so song number n lives at
                // index n - 1, queues every number, and switches to the scratch sting.
                if (RebirthVariables.audioSource.clip.name == "menu_music_long_lp")
                {
                    string path = "";
                    RebirthVariables.audioClip = new AudioClip[23];
                    for (int i = 1; i <= 23; i++)
                    {
                        musicLeft.Add(i);
                        path = "#@modfolder(zzz_REBIRTH__Utils):Resources/FR_Music.unity3d?Menu" + i.ToString();
                        RebirthVariables.audioClip[i - 1] = DataLoader.LoadAsset<AudioClip>(path);
                    }
                    //Load scratch
                    path = "#@modfolder(zzz_REBIRTH__Utils):Resources/FR_Music.unity3d?Scratch";
                    AudioClip scratch = DataLoader.LoadAsset<AudioClip>(path);
                    RebirthVariables.audioSource.loop = false;
                    if (scratch != null)
                    {
                        RebirthVariables.audioSource.Stop();
                        RebirthVariables.audioSource.clip = scratch;
                        RebirthVariables.audioSource.PlayOneShot(scratch);
                    }
                    // Returning early skips the fade and volume code for this frame, so the sting
                    // plays at whatever volume the source already has.
                    return false;
                }
                else if (RebirthVariables.audioSource.clip.name == "Scratch" && !RebirthVariables.audioSource.isPlaying)
                {
                    // Range(1, 10) excludes 10, so one of the clips Rekt1 to Rekt9 follows the
                    // sting once it has finished.
                    int i = UnityEngine.Random.Range(1, 10);
                    string path = "#@modfolder(zzz_REBIRTH__Utils):Resources/FR_Music.unity3d?Rekt" + i.ToString();
                    AudioClip scratch = DataLoader.LoadAsset<AudioClip>(path);
                    RebirthVariables.audioSource.loop = false;
                    if (scratch != null)
                    {
                        RebirthVariables.audioSource.clip = scratch;
                        RebirthVariables.audioSource.PlayOneShot(scratch);
                    }
                    return false;
                }
                else if (RebirthVariables.audioSource.clip.name.Contains("Rekt") && !RebirthVariables.audioSource.isPlaying && !RebirthVariables.audioClipLoaded)
                {
                    if (musicLeft.Count == 0)
                    {
                        // Both the queue and the clip array are rebuilt here if the queue has
                        // emptied.
                        for (int i = 1; i <= 23; i++)
                        {
                            musicLeft.Add(i);

                            string path = "#@modfolder(zzz_REBIRTH__Utils):Resources/FR_Music.unity3d?Menu" + i.ToString();
                            RebirthVariables.audioClip[i - 1] = DataLoader.LoadAsset<AudioClip>(path);
                        }
                    }
                    // The drawn song number is removed by value, so it cannot be drawn again until
                    // the queue is refilled.
                    int indexA = UnityEngine.Random.Range(1, musicLeft.Count);
                    RebirthVariables.songIndex = musicLeft[indexA];
                    musicLeft.Remove(RebirthVariables.songIndex);
                    if (RebirthVariables.audioClip[RebirthVariables.songIndex - 1] != null)
                    {
                        RebirthVariables.audioSource.loop = false;
                        // New songs fade in over 1 second. The 10-second fade-out is used when a
                        // later branch switches to FadeOut.
                        RebirthVariables.secondsToFadeIn = 1f;
                        RebirthVariables.secondsToFadeOut = 10f;
                        RebirthVariables.audioSource.clip = RebirthVariables.audioClip[RebirthVariables.songIndex - 1];
                        RebirthVariables.controlOption = MusicControlOption.FadeIn;
                        RebirthVariables.audioSource.Play();
                    }
                    RebirthVariables.audioClipLoaded = true;
                }
                //End song and select a new song
                else if (RebirthVariables.audioSource.clip.name.Contains("Menu") && RebirthVariables.audioSource.volume > 0 && !RebirthVariables.audioSource.isPlaying && RebirthVariables.musicMode == -1)
                {
                    if (musicLeft.Count == 0)
                    {
                        for (int i = 1; i <= 23; i++)
                        {
                            musicLeft.Add(i);
                        }
                    }

                    int indexA = UnityEngine.Random.Range(0, musicLeft.Count - 1);
                    RebirthVariables.songIndex = musicLeft[indexA];
                    musicLeft.Remove(RebirthVariables.songIndex);
                    if (RebirthVariables.audioClip[RebirthVariables.songIndex - 1] != null)
                    {
                        RebirthVariables.audioSource.loop = false;
                        RebirthVariables.secondsToFadeIn = 1f;
                        RebirthVariables.secondsToFadeOut = 10f;
                        RebirthVariables.audioSource.clip = RebirthVariables.audioClip[RebirthVariables.songIndex - 1];
                        RebirthVariables.controlOption = MusicControlOption.FadeIn;
                        RebirthVariables.audioSource.Play();
                    }

                }
                else if (RebirthVariables.audioSource.clip.name.Contains("Menu") && RebirthVariables.audioSource.volume > 0 && !RebirthVariables.audioSource.isPlaying && RebirthVariables.musicMode == 1)
                {
                    //make sure player exists
                    EntityPlayerLocal playerP = GameManager.Instance.World.GetPrimaryPlayer();
                    if (playerP != null)
                    {
                        //music queue
                        if (musicLeft.Count == 0)
                        {
                            for (int i = 1; i <= 23; i++)
                            {
                                var cassette = playerP.Progression.GetProgressionValue("ZalroDexAchievementCassette" + i.ToString());
                                if (cassette != null)
                                {
                                    if (cassette.Level > 0)
                                    {
                                        musicLeft.Add(i);
                                    }
                                }
                            }
                        }
                        RebirthVariables.songIndex = -1;
                        if (musicLeft.Count > 0)
                        {
                            int indexA = UnityEngine.Random.Range(0, musicLeft.Count - 1);
                            RebirthVariables.songIndex = musicLeft[indexA];
                            musicLeft.Remove(RebirthVariables.songIndex);
                            if (RebirthVariables.audioClip[RebirthVariables.songIndex - 1] != null)
                            {
                                RebirthVariables.audioSource.loop = false;
                                RebirthVariables.secondsToFadeIn = 1f;
                                RebirthVariables.secondsToFadeOut = 10f;
                                RebirthVariables.audioSource.clip = RebirthVariables.audioClip[RebirthVariables.songIndex - 1];
                                RebirthVariables.controlOption = MusicControlOption.FadeIn;
                                RebirthVariables.audioSource.Play();
                            }
                        }
                    }

                }

                // Mode commands are handled only while the game state equals 1 and the game is not
                // paused. Each command is a one-frame signal that is turned back into a steady
                // mode after it is handled.
                if (GameStats.GetInt(EnumGameStats.GameState) == 1 && !GameManager.Instance.IsPaused())
                {
                    // Mode 3 stops the player and empties the queue, so the next cassette queue is
                    // rebuilt from scratch. It silences the fade, so the restart below leaves the
                    // source stopped.
                    if (RebirthVariables.musicMode == 3 && RebirthVariables.audioSource.isPlaying)
                    {
                        RebirthVariables.audioSource.Stop();
                        RebirthVariables.currentVolume = 0f;
                        RebirthVariables.controlOption = MusicControlOption.FadeOut;
                        RebirthVariables.musicMode = -1;
                        musicLeft.Clear();
                    }
                    else if (RebirthVariables.musicMode == 4 && RebirthVariables.audioSource.isPlaying)
                    {
                        // Modes 4 and 5 step the cassette volume by 0.02 and clamp it to 0 to 1,
                        // so 0.99 becomes 1 rather than 1.01. Both then return to mode 1.
                        RebirthVariables.musicVolume += 0.02f;
                        if (RebirthVariables.musicVolume > 1)
                        {
                            RebirthVariables.musicVolume = 1;
                        }
                        RebirthVariables.musicMode = 1;
                    }
                    else if (RebirthVariables.musicMode == 5 && RebirthVariables.audioSource.isPlaying)
                    {
                        RebirthVariables.musicVolume -= 0.02f;
                        if (RebirthVariables.musicVolume < 0)
                        {
                            RebirthVariables.musicVolume = 0;
                        }
                        RebirthVariables.musicMode = 1;
                    }
                    //Skip song
                    else if (RebirthVariables.musicMode == 2 && RebirthVariables.audioSource.isPlaying)
                    {
                        // Skip stops the current song at once and picks the next cassette song
                        // from the queue. Mode returns to 1 only when a primary player exists.
                        RebirthVariables.audioSource.Stop();

                        EntityPlayerLocal playerP = GameManager.Instance.World.GetPrimaryPlayer();
                        if (playerP != null)
                        {
                            //music queue
                            if (musicLeft.Count == 0)
                            {
                                for (int i = 1; i <= 23; i++)
                                {
                                    var cassette = playerP.Progression.GetProgressionValue("ZalroDexAchievementCassette" + i.ToString());
                                    if (cassette != null)
                                    {
                                        if (cassette.Level > 0)
                                        {
                                            musicLeft.Add(i);
                                        }
                                    }
                                }
                            }
                            RebirthVariables.songIndex = -1;
                            if (musicLeft.Count > 0)
                            {
                                int indexA = UnityEngine.Random.Range(0, musicLeft.Count - 1);
                                RebirthVariables.songIndex = musicLeft[indexA];
                                musicLeft.Remove(RebirthVariables.songIndex);
                                if (RebirthVariables.audioClip[RebirthVariables.songIndex - 1] != null)
                                {

                                    RebirthVariables.audioSource.loop = false;
                                    RebirthVariables.secondsToFadeIn = 1f;
                                    RebirthVariables.secondsToFadeOut = 10f;
                                    RebirthVariables.audioSource.clip = RebirthVariables.audioClip[RebirthVariables.songIndex - 1];
                                    RebirthVariables.controlOption = MusicControlOption.FadeIn;
                                    RebirthVariables.audioSource.Play();
                                }
                            }

                            RebirthVariables.musicMode = 1;
                        }
                    }
                    else if (RebirthVariables.musicMode == 1 && !RebirthVariables.audioSource.isPlaying)
                    {

                        EntityPlayerLocal playerP = GameManager.Instance.World.GetPrimaryPlayer();
                        //music queue
                        musicLeft.Clear();
                        if (playerP != null)
                        {
                            if (musicLeft.Count == 0)
                            {
                                for (int i = 1; i <= 23; i++)
                                {
                                    var cassette = playerP.Progression.GetProgressionValue("ZalroDexAchievementCassette" + i.ToString());
                                    if (cassette != null)
                                    {
                                        if (cassette.Level > 0)
                                        {
                                            musicLeft.Add(i);
                                        }
                                    }
                                }
                            }
                            RebirthVariables.songIndex = -1;
                            if (musicLeft.Count > 0)
                            {
                                int indexA = UnityEngine.Random.Range(0, musicLeft.Count - 1);
                                RebirthVariables.songIndex = musicLeft[indexA];
                                musicLeft.Remove(RebirthVariables.songIndex);
                                if (RebirthVariables.audioClip[RebirthVariables.songIndex - 1] != null)
                                {
                                    RebirthVariables.audioSource.loop = false;
                                    RebirthVariables.secondsToFadeIn = 1f;
                                    RebirthVariables.secondsToFadeOut = 10f;
                                    RebirthVariables.audioSource.clip = RebirthVariables.audioClip[RebirthVariables.songIndex - 1];
                                    RebirthVariables.controlOption = MusicControlOption.FadeIn;
                                    RebirthVariables.audioSource.Play();
                                }
                            }
                        }

                    }
                    else if (RebirthVariables.musicMode == 0 && RebirthVariables.audioSource.isPlaying)
                    {
                        // Mode 0 fades out quickly, in 1 second. The off mode below uses the
                        // slower 10-second fade.
                        RebirthVariables.secondsToFadeOut = 1f;
                        RebirthVariables.controlOption = MusicControlOption.FadeOut;
                    }
                    else
                    {
                        //Handle Off Mode
                        if (RebirthVariables.audioSource.isPlaying && RebirthVariables.musicMode == -1)
                        {
                            RebirthVariables.secondsToFadeOut = 10f;
                            RebirthVariables.controlOption = MusicControlOption.FadeOut;
                        }
                    }
                }

                //Do Fading
                if (RebirthVariables.controlOption == MusicControlOption.FadeIn)
                {
                    if (RebirthVariables.currentVolume < 1f)
                    {
                        // Fading moves currentVolume by deltaTime divided by the fade length. At
                        // 60 frames per second, a 1-second fade-in adds about 0.0167 per frame,
                        // and a 10-second fade-out takes about 600 frames to reach 0.
                        RebirthVariables.currentVolume += Time.deltaTime / RebirthVariables.secondsToFadeIn;
                    }
                }
                else if (RebirthVariables.controlOption == MusicControlOption.FadeOut)
                {
                    if (RebirthVariables.currentVolume > 0f)
                    {
                        RebirthVariables.currentVolume -= Time.deltaTime / RebirthVariables.secondsToFadeOut;
                    }
                }
                RebirthVariables.currentVolume = Mathf.Clamp01(RebirthVariables.currentVolume);
                // The normal volume is the menu-music preference times the fade level. For
                // example, 0.5 times 0.4 gives 0.2. Cassette mode uses its own musicVolume in
                // place of the preference.
                newVolume = Mathf.Clamp01(GamePrefs.GetFloat(EnumGamePrefs.OptionsMenuMusicVolumeLevel) * RebirthVariables.currentVolume);
                //different mode of music
                if (RebirthVariables.musicMode == 1)
                {
                    newVolume = Mathf.Clamp01(RebirthVariables.musicVolume) * RebirthVariables.currentVolume;
                }

                RebirthVariables.audioSource.volume = newVolume;


                // Once a fade reaches zero, the source is stopped, except in cassette mode, where
                // silence from a zero musicVolume keeps the song running.
                if (RebirthVariables.audioSource.isPlaying && RebirthVariables.audioSource.volume <= 0f && RebirthVariables.musicMode != 1)
                {
                    RebirthVariables.audioSource.Stop();
                    return false;
                }
                if (!RebirthVariables.audioSource.isPlaying && RebirthVariables.audioSource.volume > 0)
                {
                    // In cassette mode the current clip is restarted only if a song was chosen.
                    // Otherwise the mode drops to 0.
                    if (RebirthVariables.musicMode == 1)
                    {
                        if (RebirthVariables.songIndex > -1)
                        {
                            RebirthVariables.audioSource.Play();
                        }
                        else
                        {
                            RebirthVariables.musicMode = 0;
                        }
                    }
                    else
                    {
                        //This should never happen way, but in case of game able to start, beft to stop the shennanigans
                        if (RebirthVariables.musicMode == 3)
                        {
                            // Mode 3 at this point resets to off mode with an empty queue and no
                            // song, instead of replaying the clip.
                            RebirthVariables.musicMode = -1;
                            RebirthVariables.songIndex = -1;
                            musicLeft.Clear();
                            return false;
                        }
                        RebirthVariables.audioSource.Play();
                    }
                }
                return false;
            }
        }
    }
}
