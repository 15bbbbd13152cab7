// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The object's component of type T, added when it has none.</summary>
	public static T AddMissingComponent<T>(GameObject _go) where T : Component, new() => _go.GetComponent<T>() ?? _go.AddComponent<T>();
}
