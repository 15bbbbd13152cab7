// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Challenges
{
	/// <summary>A challenge as challenges.xml defines it.</summary>
	public class ChallengeClass
	{
		public FastTags<TagGroup.Global> Tags;
	}
}
