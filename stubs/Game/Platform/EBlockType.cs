// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace Platform
{
	/// <summary>What a block of another player stops: text chat, voice chat, play.</summary>
	public enum EBlockType
	{
		TextChat,
		VoiceChat,
		Play
	}

	public enum EUserBlockState
	{
		NotBlocked
	}
}
