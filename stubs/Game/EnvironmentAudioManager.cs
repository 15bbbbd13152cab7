// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Plays the environment sounds of the biome the player is in, blending from one biome's loops to the next.</summary>
public class EnvironmentAudioManager : MonoBehaviour
{
	public static EnvironmentAudioManager Instance;
	/// <summary>Where the one-shot and repeating sounds' sources are kept.</summary>
	public static GameObject sourceSounds;

	public AudioObject[] mixedBiomeSounds = new AudioObject[0];
	public AudioObject[] forestOnlyBiomeSounds = new AudioObject[0];
	public AudioObject[] snowOnlyBiomeSounds = new AudioObject[0];
	public AudioObject[] desertOnlyBiomeSounds = new AudioObject[0];
	public AudioObject[] wastelandOnlyBiomeSounds = new AudioObject[0];
	public AudioObject[] waterOnlyBiomeSounds = new AudioObject[0];
	public AudioObject[] burnt_forestOnlyBiomeSounds = new AudioObject[0];
	/// <summary>The sounds of each biome, by BiomeDefinition.BiomeType.</summary>
	public List<AudioObject>[] audioBiomes;
	public BiomeDefinition.BiomeType fromBiome;
	public BiomeDefinition.BiomeType toBiome;
	public List<AudioObject> fromBiomeLoops;
	public List<AudioObject> toBiomeLoops;
	public bool soundsInitDone;

	public EnvironmentAudioManager()
	{
		audioBiomes = new List<AudioObject>[System.Enum.GetValues(typeof(BiomeDefinition.BiomeType)).Length];
		for (int i = 0; i < audioBiomes.Length; i++)
		{
			audioBiomes[i] = new List<AudioObject>();
		}
	}

	/// <summary>Files every sound under the biomes it plays in and initialises it.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitSounds()
	{
		foreach (AudioObject[] sounds in new[] { mixedBiomeSounds, forestOnlyBiomeSounds, snowOnlyBiomeSounds, desertOnlyBiomeSounds, wastelandOnlyBiomeSounds, waterOnlyBiomeSounds, burnt_forestOnlyBiomeSounds })
		{
			foreach (AudioObject sound in sounds)
			{
				foreach (BiomeDefinition.BiomeType biome in sound.validBiomes)
				{
					audioBiomes[(int)biome].Add(sound);
				}
				sound.Init();
			}
		}
		fromBiomeLoops = audioBiomes[(int)fromBiome];
		toBiomeLoops = audioBiomes[(int)toBiome];
		soundsInitDone = true;
	}
}
