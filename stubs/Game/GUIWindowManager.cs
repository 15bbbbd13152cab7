// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Opens and closes a player's windows by name; keeps the names of the open ones.</summary>
public class GUIWindowManager
{
	public readonly List<string> OpenWindows = new List<string>();

	public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
	{
		if (_bCloseAllOpenWindows)
		{
			OpenWindows.Clear();
		}
		OpenWindows.Add(_windowName);
	}

	public bool IsWindowOpen(string _windowName) => OpenWindows.Contains(_windowName);
}
