// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>A player's challenges. Events reach it through FireEvent; the stand-in's challenges have no objectives to count.</summary>
public class ChallengeJournal
{
	public List<Challenges.Challenge> Challenges = new List<Challenges.Challenge>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FireEvent(MinEventTypes _eventType, MinEventParams _params)
	{
	}
}
