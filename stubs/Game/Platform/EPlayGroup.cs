// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Platform
{
	/// <summary>The group of platforms a player plays on.</summary>
	public enum EPlayGroup
	{
		Unknown,
		Standalone,
		XBS,
		PS5
	}
}
