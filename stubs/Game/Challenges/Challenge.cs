// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Challenges
{
	/// <summary>One challenge in a player's journal.</summary>
	public class Challenge
	{
		public ChallengeClass ChallengeClass;
		public ChallengeStates ChallengeState = ChallengeStates.Active;

		public bool ReadyToComplete => ChallengeState == ChallengeStates.Completed;

		public void Redeem()
		{
			ChallengeState = ChallengeStates.Redeemed;
		}

		public enum ChallengeStates
		{
			Active,
			Completed,
			Redeemed
		}
	}
}
