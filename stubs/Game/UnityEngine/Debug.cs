// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The engine's log: keeps what was logged so that a run shows it.</summary>
	public static class Debug
	{
		public static readonly List<string> Logged = new List<string>();

		public static void Log(object message) => Logged.Add(message?.ToString());
	}
}
