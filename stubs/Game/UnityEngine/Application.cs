// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		LinuxPlayer
	}

	/// <summary>The running game: its platform and its data folder, beside the running program as the engine gives it (a test may set them).</summary>
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Game_Data");

		/// <summary>Every URL the game was asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url) => OpenedURLs.Add(url);
	}
}
