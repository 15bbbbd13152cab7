// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>An environment sound: its clips, the biomes it plays in, how it is triggered; Init makes one audio source per clip.</summary>
public class AudioObject : MonoBehaviour
{
	public AudioClip[] audioClips;
	public AudioSource masterAudioSource;
	public UnityEngine.Audio.AudioMixerGroup audioMixerGroup;
	public PlayOrder playOrder;
	public Trigger trigger;
	public Vector2 repeatFreqRange;
	public float repeatTime;
	public BiomeDefinition.BiomeType[] validBiomes = new BiomeDefinition.BiomeType[0];
	public List<AudioSource> runtimeAudioSrcs = new List<AudioSource>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init()
	{
		foreach (AudioClip clip in audioClips ?? new AudioClip[0])
		{
			AudioSource source = Object.Instantiate(masterAudioSource);
			source.clip = clip;
			source.volume = 0f;
			runtimeAudioSrcs.Add(source);
		}
		audioClips = null;
	}

	public enum PlayOrder
	{
		Random,
		Constant
	}

	public enum Trigger
	{
		OneShot,
		LongTermTrigger,
		ParticleTrigger
	}
}
