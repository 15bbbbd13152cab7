// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

public enum EnumNGUIWindow
{
	Version
}

/// <summary>The engine-drawn windows of a player's UI (the version label, ...), as the host set them up.</summary>
public class NGUIWindowManager
{
	public readonly Dictionary<EnumNGUIWindow, Transform> windows = new Dictionary<EnumNGUIWindow, Transform>();

	public Transform GetWindow(EnumNGUIWindow _window) => windows.TryGetValue(_window, out Transform window) ? window : null;
}
