// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>Plays a clip on the object it is added to. Nothing sounds here: a clip plays until it is stopped.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		public void Play() => isPlaying = clip != null;

		public void PlayOneShot(AudioClip _clip) => isPlaying = _clip != null;

		public void Stop() => isPlaying = false;
	}
}
