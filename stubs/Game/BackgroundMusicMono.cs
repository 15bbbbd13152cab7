// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Plays the background (menu) music on its object.</summary>
public class BackgroundMusicMono : MonoBehaviour
{
	public AudioSource audioSource;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = GameManager.Instance.BackgroundMusicClip;
		audioSource.loop = true;
		audioSource.Play();
	}

	/// <summary>Follows the menu music volume option.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		audioSource.volume = GamePrefs.GetFloat(EnumGamePrefs.OptionsMenuMusicVolumeLevel);
	}
}
