// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The prefab editor; active only while a prefab is edited.</summary>
public class PrefabEditModeManager
{
	public static PrefabEditModeManager Instance = new PrefabEditModeManager();
	public bool active;

	public bool IsActive() => active;
}
