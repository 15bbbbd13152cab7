// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public enum SpawnMethod
{
	Undef
}

/// <summary>The window where a player picks where to spawn (one per player UI); entering the game it asks to confirm the spawn.</summary>
public class XUiC_SpawnSelectionWindow : XUiController
{
	public static string ID = "spawnSelection";
	static readonly Dictionary<LocalPlayerUI, XUiC_SpawnSelectionWindow> windows = new Dictionary<LocalPlayerUI, XUiC_SpawnSelectionWindow>();

	public bool chooseSpawnPosition;
	public bool enteringGame;
	/// <summary>What the player chose; Undef until a choice is made.</summary>
	public SpawnMethod spawnMethod;
	public SpawnPosition spawnTarget = SpawnPosition.Undef;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Open(LocalPlayerUI _playerUi, bool _chooseSpawnPosition, bool _enteringGame)
	{
		chooseSpawnPosition = _chooseSpawnPosition;
		enteringGame = _enteringGame;
		_playerUi.windowManager.Open(ID, true);
	}

	public static XUiC_SpawnSelectionWindow GetWindow(LocalPlayerUI _playerUi)
	{
		if (!windows.TryGetValue(_playerUi, out XUiC_SpawnSelectionWindow window))
		{
			window = new XUiC_SpawnSelectionWindow { xui = _playerUi.xui };
			windows[_playerUi] = window;
		}
		return window;
	}

	public static bool IsOpenInUI(LocalPlayerUI _playerUi) => _playerUi.windowManager.IsWindowOpen(ID);

	public static void Close(LocalPlayerUI _playerUi) => _playerUi.windowManager.Close(ID);
}
