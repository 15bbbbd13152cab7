// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace PathAbstractions
{
	/// <summary>Where a file lies (game, mod or user folder) and its path.</summary>
	public struct AbstractedLocation
	{
		public string FullPath;

		public AbstractedLocation(string _fullPath)
		{
			FullPath = _fullPath;
		}

		public string FullPathNoExtension => System.IO.Path.ChangeExtension(FullPath, null);

		public string Name => System.IO.Path.GetFileNameWithoutExtension(FullPath);
	}
}
