// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Every URL the game was asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url) => OpenedURLs.Add(url);
	}
}
