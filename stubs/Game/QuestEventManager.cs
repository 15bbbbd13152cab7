// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Hands quest and challenge events on; keeps the challenges reported completed.</summary>
public class QuestEventManager
{
	public static QuestEventManager Current;
	public static FastTags<TagGroup.Global> infestedTag = FastTags<TagGroup.Global>.Parse("infested");
	public static FastTags<TagGroup.Global> banditTag = FastTags<TagGroup.Global>.Parse("bandit");

	public readonly List<Challenges.ChallengeClass> CompletedChallenges = new List<Challenges.ChallengeClass>();

	public void ChallengeCompleted(Challenges.ChallengeClass _challenge, bool _isRedeemed)
	{
		CompletedChallenges.Add(_challenge);
	}
}
