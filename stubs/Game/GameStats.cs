// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

public enum EnumGameStats
{
	GameModeId,
	IsMultiplayer,
	PlayerRespawnType,
	GameState,
	/// <summary>The day whose night brings the next blood moon.</summary>
	BloodMoonDay,
	/// <summary>World time ticks per real second.</summary>
	TimeOfDayIncPerSec,
	/// <summary>How much game stage each player level gives.</summary>
	GameStageAdd,
	/// <summary>The hours of daylight.</summary>
	DayLightLength,
	/// <summary>How near party members must be to share a kill (and the mod's auras).</summary>
	PartySharedKillRange,
	/// <summary>Whether the game is survival (not creative).</summary>
	GameModeSurvival
}

/// <summary>The running game's values, by name.</summary>
public static class GameStats
{
	public static readonly Dictionary<EnumGameStats, object> Values = new Dictionary<EnumGameStats, object>();

	public static int GetInt(EnumGameStats _stat) => Values.TryGetValue(_stat, out object value) ? (int)value : 0;

	public static float GetFloat(EnumGameStats _stat) => Values.TryGetValue(_stat, out object value) ? System.Convert.ToSingle(value) : 0f;

	public static bool GetBool(EnumGameStats _stat) => Values.TryGetValue(_stat, out object value) && (bool)value;

	public static void Set(EnumGameStats _stat, object _value) => Values[_stat] = _value;
}
