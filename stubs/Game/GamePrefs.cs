// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

public enum EnumGamePrefs
{
	BloodMoonWarning,
	DayLightLength,
	GameMode,
	OptionsUiBaseOpacity,
	OptionsUiHudOpacity,
	OptionsOverallAudioVolumeLevel,
	OptionsMenuMusicVolumeLevel,
	GameWorld,
	GameName,
	SelectionOperationMode,
	DebugMenuEnabled,
	PlayerKillingMode,
	OptionsGfxBrightness
}

/// <summary>The game's settings, by name.</summary>
public static class GamePrefs
{
	public static readonly Dictionary<EnumGamePrefs, object> Values = new Dictionary<EnumGamePrefs, object>();

	public static int GetInt(EnumGamePrefs _pref) => Values.TryGetValue(_pref, out object value) ? (int)value : 0;

	public static bool GetBool(EnumGamePrefs _pref) => Values.TryGetValue(_pref, out object value) && (bool)value;

	public static float GetFloat(EnumGamePrefs _pref) => Values.TryGetValue(_pref, out object value) ? (float)value : 0f;

	public static void Set(EnumGamePrefs _pref, object _value) => Values[_pref] = _value;

	public static string GetString(EnumGamePrefs _pref) => Values.TryGetValue(_pref, out object value) ? (string)value : "";
}
