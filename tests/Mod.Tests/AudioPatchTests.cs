/*
 * Tests the music and environment-sound patches: trader music under the customTraders flag, the
 * menu music start, the update step that walks from the stock clip through Scratch and Rekt to
 * shuffled menu songs, cassette modes, AudioObject.Init and EnvironmentAudioManager.InitSounds.
 * The patches share static state in RebirthVariables, GameManager.Instance, DataLoader.assets,
 * GamePrefs, Time and the musicLeft queue. ResetMusic sets that state to a known start and
 * StartMusic then builds a fresh music component on it, so the update tests call them in that
 * order. Tests that change flags, prefs or Time set them back in finally.
 */
using UnityEngine;
using Xunit;

public class AudioPatchTests
{
	[Fact]
	public void TraderMusic_OnlyWithCustomTraders()
	{
		var world = new World();
		world.TraderAreas.Add(new TraderArea(new Vector3i(0, 0, 0), new Vector3i(10, 10, 10)));
		var player = world.Spawn<EntityPlayerLocal>(0, new Vector3(5f, 1f, 5f));
		// The player spawns at (5, 1, 5), inside the trader area added above, so only the
		// customTraders flag decides the result.
		var tracker = new DynamicMusic.PlayerTracker { player = player };
		RebirthVariables.customTraders = true;
		try
		{
			Assert.True(tracker.determineTrader());
			RebirthVariables.customTraders = false;
			Assert.False(tracker.determineTrader());
		}
		finally
		{
			// The flag goes back to true whatever the asserts did, the value this test began by
			// setting.
			RebirthVariables.customTraders = true;
		}
	}

	/// <summary>
	/// Clip names are appended after the "?" to form the asset keys under which ResetMusic stores
	/// the clips.
	/// </summary>
	const string Bundle = "#@modfolder(zzz_REBIRTH__Utils):Resources/FR_Music.unity3d?";

	internal static BackgroundMusicMono StartMusic()
	{
		// A fresh GameManager whose stock clip is named menu_music_long_lp, the name the update
		// test expects to play first.
		GameManager.Instance = new GameManager { BackgroundMusicClip = new AudioClip { name = "menu_music_long_lp" } };
		var music = new GameObject("music").AddComponent<BackgroundMusicMono>();
		music.Start();
		return music;
	}

	/// <summary>
	/// No clip loaded, no mode, no song, full music volume, fading in at volume 0, and no GameState
	/// stat, which the update tests later set to 1 to stand for being in game.
	/// </summary>
	internal static void ResetMusic()
	{
		RebirthVariables.audioClipLoaded = false;
		RebirthVariables.musicMode = -1;
		RebirthVariables.songIndex = -1;
		RebirthVariables.musicVolume = 1f;
		RebirthVariables.controlOption = MusicControlOption.FadeIn;
		GameStats.Values.Remove(EnumGameStats.GameState);
		RebirthVariables.currentVolume = 0f;
		// A fixed frame time makes each fade step known: the fade-out lowers currentVolume by 0.05
		// / 10 = 0.005 per Update.
		Time.deltaTime = 0.05f;
		// The songs are drawn at random: a fixed seed keeps the draws from hanging on the tests run before.
		Random.generator = new System.Random(1);
		// The update patch keeps its queue of songs not yet played across calls: start it empty.
		var queue = typeof(Harmony.BackgroundMusicPatches.MenuMusic.Update).GetField("musicLeft", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		((System.Collections.Generic.List<int>)queue.GetValue(null)).Clear();
		// With the music pref at 0.5, a fading-in menu song plays at 0.5 × currentVolume.
		GamePrefs.Values[EnumGamePrefs.OptionsMenuMusicVolumeLevel] = 0.5f;
		// Menu1 to Menu23 are stored so that the loaded audioClip array holds Menu i at index i -
		// 1, as the update test checks with audioClip[22] named Menu23.
		for (int i = 1; i <= 23; i++)
		{
			DataLoader.assets[Bundle + "Menu" + i] = new AudioClip { name = "Menu" + i };
		}
		for (int i = 1; i <= 9; i++)
		{
			DataLoader.assets[Bundle + "Rekt" + i] = new AudioClip { name = "Rekt" + i };
		}
	}

	[Fact]
	public void MenuMusicStart_OnEnabledListener_QuietStockClip()
	{
		// A disabled listener at (1, 1, 1) and an enabled one at (5, 0, 5): the music object must
		// take the enabled listener's place.
		var off = new GameObject("off").AddComponent<AudioListener>();
		off.enabled = false;
		off.transform.position = new Vector3(1f, 1f, 1f);
		var on = new GameObject("on").AddComponent<AudioListener>();
		on.transform.position = new Vector3(5f, 0f, 5f);
		// The overall volume pref is set above 1 while the listener volume is expected to come out
		// at 1.
		GamePrefs.Values[EnumGamePrefs.OptionsOverallAudioVolumeLevel] = 1.5f;
		try
		{
			BackgroundMusicMono music = StartMusic();
			Assert.Equal(new Vector3(5f, 0f, 5f), music.transform.position);
			Assert.Equal(1f, AudioListener.volume);
			Assert.Same(GameManager.Instance.BackgroundMusicClip, RebirthVariables.audioSource.clip);
			Assert.True(RebirthVariables.audioSource.isPlaying && RebirthVariables.audioSource.loop);
			// The stock clip loops at 0.01 on the shared RebirthVariables.audioSource, while the
			// component's own audioSource stays null.
			Assert.Equal(0.01f, RebirthVariables.audioSource.volume);
			Assert.Null(music.audioSource);
		}
		finally
		{
			// Removing the listeners and the pref keeps them from steering where later tests put
			// the music.
			Object.Destroy(off);
			Object.Destroy(on);
			GamePrefs.Values.Remove(EnumGamePrefs.OptionsOverallAudioVolumeLevel);
		}
	}

	[Fact]
	public void MenuMusicUpdate_StockThenScratchThenRektThenShuffledMenuSongs_FadeOutInGame()
	{
		ResetMusic();
		// Without Scratch the first Update keeps the stock clip and only loads the 23 menu clips;
		// once Scratch is stored the next Update switches to it even though the stock clip was
		// still playing.
		DataLoader.assets.Remove(Bundle + "Scratch");
		BackgroundMusicMono music = StartMusic();
		AudioSource source = RebirthVariables.audioSource;
		try
		{
			music.Update();
			Assert.Equal("menu_music_long_lp", source.clip.name);
			Assert.Equal("Menu23", RebirthVariables.audioClip[22].name);

			DataLoader.assets[Bundle + "Scratch"] = new AudioClip { name = "Scratch" };
			music.Update();
			Assert.Equal("Scratch", source.clip.name);
			// Stopping the source is what moves the sequence on: Scratch, then a Rekt clip, then a
			// menu song.
			source.Stop();
			music.Update();
			Assert.StartsWith("Rekt", source.clip.name);
			source.Stop();
			music.Update();
			// songIndex counts from 1, so the playing clip is audioClip[songIndex - 1].
			int first = RebirthVariables.songIndex;
			Assert.Same(RebirthVariables.audioClip[first - 1], source.clip);
			Assert.True(source.isPlaying);
			Assert.Equal(MusicControlOption.FadeIn, RebirthVariables.controlOption);
			Assert.Equal(0.5f * RebirthVariables.currentVolume, source.volume, 5);

			source.Stop();
			music.Update();
			// The next song differs from the first, as both are drawn from the queue of songs not
			// yet played.
			Assert.NotEqual(first, RebirthVariables.songIndex);
			Assert.Same(RebirthVariables.audioClip[RebirthVariables.songIndex - 1], source.clip);

			// GameState 1 switches the control to fade-out; one Update at deltaTime 0.05 lowers
			// currentVolume by 0.005.
			GameStats.Values[EnumGameStats.GameState] = 1;
			float before = RebirthVariables.currentVolume;
			music.Update();
			Assert.Equal(MusicControlOption.FadeOut, RebirthVariables.controlOption);
			Assert.Equal(before - Time.deltaTime / 10f, RebirthVariables.currentVolume, 5);
		}
		finally
		{
			GameStats.Values.Remove(EnumGameStats.GameState);
		}
	}

	[Fact]
	public void CassetteMode_PlaysOwnedCassettes_VolumeSteps_NoneOwnedTurnsOff()
	{
		ResetMusic();
		BackgroundMusicMono music = StartMusic();
		var player = GameManager.Instance.World.Spawn<EntityPlayerLocal>(7);
		// Cassettes 2 and 5 are owned at level 1; cassette 7 at level 0 is not.
		player.Progression.SetLevel("ZalroDexAchievementCassette2", 1);
		player.Progression.SetLevel("ZalroDexAchievementCassette5", 1);
		player.Progression.SetLevel("ZalroDexAchievementCassette7", 0);
		// The clips are set directly here, Menu n at index n - 1, so no loading step runs.
		RebirthVariables.audioClip = new AudioClip[23];
		for (int i = 1; i <= 23; i++)
		{
			RebirthVariables.audioClip[i - 1] = new AudioClip { name = "Menu" + i };
		}
		AudioSource source = RebirthVariables.audioSource;
		source.clip = RebirthVariables.audioClip[0];
		RebirthVariables.currentVolume = 0.5f;
		GameStats.Values[EnumGameStats.GameState] = 1;
		try
		{
			// One Update turns mode 3 back to -1.
			RebirthVariables.musicMode = 3;
			music.Update();
			Assert.Equal(-1, RebirthVariables.musicMode);

			// With the source stopped, mode 1 plays Menu2, cassette 2 being owned, at musicVolume
			// × currentVolume.
			RebirthVariables.musicMode = 1;
			source.Stop();
			music.Update();
			Assert.Equal("Menu2", source.clip.name);
			Assert.Equal(RebirthVariables.musicVolume * RebirthVariables.currentVolume, source.volume, 5);

			// Mode 4 takes musicVolume from 0.99 to 1; mode 5 then takes it from 1 to 0.98 and
			// hands back mode 1.
			RebirthVariables.musicMode = 4;
			RebirthVariables.musicVolume = 0.99f;
			music.Update();
			Assert.Equal(1f, RebirthVariables.musicVolume);
			RebirthVariables.musicMode = 5;
			music.Update();
			Assert.Equal(0.98f, RebirthVariables.musicVolume, 5);
			Assert.Equal(1, RebirthVariables.musicMode);

			// Mode 2 moves from Menu2 to Menu5, the other owned cassette, and hands back mode 1.
			RebirthVariables.musicMode = 2;
			music.Update();
			Assert.Equal("Menu5", source.clip.name);
			Assert.Equal(1, RebirthVariables.musicMode);

			// With no cassette owned, a stopped mode 1 clears songIndex to -1 and drops the mode
			// to 0.
			player.Progression.SetLevel("ZalroDexAchievementCassette2", 0);
			player.Progression.SetLevel("ZalroDexAchievementCassette5", 0);
			RebirthVariables.musicMode = 1;
			source.Stop();
			music.Update();
			Assert.Equal(-1, RebirthVariables.songIndex);
			Assert.Equal(0, RebirthVariables.musicMode);
		}
		finally
		{
			GameStats.Values.Remove(EnumGameStats.GameState);
			RebirthVariables.musicMode = -1;
		}
	}

	/// <summary>
	/// An AudioObject valid for the given biomes, with a master source and one clip named after the
	/// object plus "_clip".
	/// </summary>
	internal static AudioObject Sound(string name, params BiomeDefinition.BiomeType[] biomes)
	{
		var sound = new GameObject(name).AddComponent<AudioObject>();
		sound.name = name;
		sound.validBiomes = biomes;
		sound.masterAudioSource = new GameObject("master").AddComponent<AudioSource>();
		sound.audioClips = new[] { new AudioClip { name = name + "_clip" } };
		return sound;
	}

	[Fact]
	public void AudioObjectInit_SourcePerClip_ScenarioSkipsDayNightOneShots()
	{
		RebirthVariables.customScenario = "none";
		EnvironmentAudioManager.Instance = new GameObject("environment").AddComponent<EnvironmentAudioManager>();
		EnvironmentAudioManager.sourceSounds = new GameObject("sourceSounds");
		string scenario = RebirthVariables.customScenario;
		try
		{
			AudioObject loops = Sound("loops");
			loops.playOrder = AudioObject.PlayOrder.Constant;
			// The null clip is passed over: sources are made for the other two clips in order,
			// each named after its clip.
			loops.audioClips = new[] { new AudioClip { name = "a_daybreak_oneshot" }, null, new AudioClip { name = "wind" } };
			loops.Init();
			Assert.Equal(new[] { "a_daybreak_oneshot", "wind" }, loops.runtimeAudioSrcs.ConvertAll(src => src.name));
			AudioSource wind = loops.runtimeAudioSrcs[1];
			// A Constant play order gives a looping, inactive source under
			// EnvironmentAudioManager.Instance, and Init drops the clip array afterwards.
			Assert.Same(EnvironmentAudioManager.Instance.transform, wind.transform.parent);
			Assert.True(wind.loop);
			Assert.False(wind.gameObject.activeSelf);
			Assert.Null(loops.audioClips);

			// In the purge scenario the nightfall one-shot is left out and only crow gets a
			// source; under "none" above the daybreak one-shot was kept.
			RebirthVariables.customScenario = "purge";
			AudioObject shots = Sound("shots");
			shots.trigger = AudioObject.Trigger.ParticleTrigger;
			shots.repeatFreqRange = new Vector2(10f, 20f);
			shots.audioClips = new[] { new AudioClip { name = "a_nightfall_oneshot" }, new AudioClip { name = "crow" } };
			Time.time = 100f;
			shots.Init();
			Assert.Equal(new[] { "crow" }, shots.runtimeAudioSrcs.ConvertAll(src => src.name));
			// A particle-triggered source hangs under sourceSounds, and its first repeat falls at
			// Time.time plus a value from the 10 to 20 range: 100 + 10..20 gives 110..120.
			Assert.Same(EnvironmentAudioManager.sourceSounds.transform, shots.runtimeAudioSrcs[0].transform.parent);
			Assert.InRange(shots.repeatTime, 110f, 120f);
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
			Time.time = 0f;
		}
	}

	[Fact]
	public void EnvironmentSoundsInit_PerBiome_ScenarioLeavesOutBirds()
	{
		string scenario = RebirthVariables.customScenario;
		EnvironmentAudioManager.Instance = new GameObject("environment").AddComponent<EnvironmentAudioManager>();
		EnvironmentAudioManager.sourceSounds = new GameObject("sourceSounds");
		// A second manager, apart from Instance, holds the sound lists under test.
		var manager = new GameObject("manager").AddComponent<EnvironmentAudioManager>();
		AudioObject wind = Sound("Wind_Loops", BiomeDefinition.BiomeType.Forest, BiomeDefinition.BiomeType.Snow);
		AudioObject birds = Sound("Birds_Loops", BiomeDefinition.BiomeType.Forest);
		AudioObject sand = Sound("Sand_Loops", BiomeDefinition.BiomeType.Desert);
		manager.mixedBiomeSounds = new[] { wind };
		manager.forestOnlyBiomeSounds = new[] { birds };
		manager.desertOnlyBiomeSounds = new[] { sand };
		manager.fromBiome = BiomeDefinition.BiomeType.Forest;
		manager.toBiome = BiomeDefinition.BiomeType.Desert;
		try
		{
			// Under purge the Forest loops keep wind and leave out Birds_Loops, the Desert loops
			// hold sand, and Snow gets wind because wind lists Snow among its biomes.
			RebirthVariables.customScenario = "purge";
			manager.InitSounds();
			Assert.Equal(new[] { wind }, manager.fromBiomeLoops);
			Assert.Equal(new[] { sand }, manager.toBiomeLoops);
			Assert.Equal(new[] { wind }, manager.audioBiomes[(int)BiomeDefinition.BiomeType.Snow]);
			// Only sounds that were kept get a runtime source, so the left-out birds have none.
			Assert.Single(wind.runtimeAudioSrcs);
			Assert.Empty(birds.runtimeAudioSrcs);
			Assert.True(manager.soundsInitDone);

			// Under "none" a fresh manager keeps its Birds_Loops in the Forest list.
			RebirthVariables.customScenario = "none";
			var other = new GameObject("other").AddComponent<EnvironmentAudioManager>();
			other.forestOnlyBiomeSounds = new[] { Sound("Birds_Loops", BiomeDefinition.BiomeType.Forest) };
			other.InitSounds();
			Assert.Single(other.audioBiomes[(int)BiomeDefinition.BiomeType.Forest]);
		}
		finally
		{
			RebirthVariables.customScenario = scenario;
		}
	}
}
