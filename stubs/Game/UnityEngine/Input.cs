// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		LeftControl,
		LeftShift,
		LeftAlt
	}

	/// <summary>The raw keys, axes and mouse: the host (or a test) sets them.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

		public static bool GetKey(KeyCode key) => keysDown.Contains(key);
	}
}
