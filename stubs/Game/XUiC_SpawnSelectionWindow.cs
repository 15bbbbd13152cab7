// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The window where a player picks where to spawn; entering the game it asks to confirm the spawn.</summary>
public class XUiC_SpawnSelectionWindow : XUiController
{
	public static string ID = "spawnSelection";

	public bool chooseSpawnPosition;
	public bool enteringGame;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Open(LocalPlayerUI _playerUi, bool _chooseSpawnPosition, bool _enteringGame)
	{
		chooseSpawnPosition = _chooseSpawnPosition;
		enteringGame = _enteringGame;
		_playerUi.windowManager.Open(ID, true);
	}
}
