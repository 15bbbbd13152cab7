// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>
/// Opens and closes a player's windows by name; keeps the names of the open ones. Opening or
/// closing a window the UI has (a window group loaded from the XUi XML) runs its OnOpen or OnClose.
/// </summary>
public class GUIWindowManager
{
	public readonly List<string> OpenWindows = new List<string>();
	public readonly Dictionary<string, GUIWindow> windows = new Dictionary<string, GUIWindow>();

	public void Add(string _windowName, GUIWindow _window)
	{
		_window.Id = _windowName;
		windows[_windowName] = _window;
	}

	public GUIWindow GetWindow(string _windowName) => _windowName != null && windows.TryGetValue(_windowName, out GUIWindow window) ? window : null;

	public bool HasWindow(string _windowName) => GetWindow(_windowName) != null;

	public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
	{
		if (_bCloseAllOpenWindows)
		{
			foreach (string open in OpenWindows.ToArray())
			{
				Close(open);
			}
		}
		if (IsWindowOpen(_windowName))
		{
			return;
		}
		OpenWindows.Add(_windowName);
		GetWindow(_windowName)?.OnOpen();
	}

	public void Close(string _windowName)
	{
		if (OpenWindows.Remove(_windowName))
		{
			GetWindow(_windowName)?.OnClose();
		}
	}

	public bool IsWindowOpen(string _windowName) => OpenWindows.Contains(_windowName);

	/// <summary>The HUD is hidden for a while (an intro) until ReEnableHUD.</summary>
	public bool hudDisabled;

	public void TempHUDDisable() => hudDisabled = true;

	public void ReEnableHUD() => hudDisabled = false;

	/// <summary>The windows that take the cursor, or hold the game (modal), while open; and a text field with input.</summary>
	public readonly HashSet<string> cursorWindows = new HashSet<string>();
	public readonly HashSet<string> modalWindows = new HashSet<string>();
	public bool inputActive;

	public bool IsCursorWindowOpen() => OpenWindows.Exists(cursorWindows.Contains);

	public bool IsModalWindowOpen() => OpenWindows.Exists(modalWindows.Contains);

	public bool IsInputActive() => inputActive;

	public bool IsFullHUDDisabled() => hudDisabled;

	public T GetWindow<T>(string _windowName) where T : GUIWindow => GetWindow(_windowName) as T;

}
