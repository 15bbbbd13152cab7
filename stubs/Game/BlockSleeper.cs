// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A sleeper spawn block of a sleeper volume; its mode says when it is used.</summary>
public class BlockSleeper : Block
{
	public eMode spawnMode;

	public enum eMode
	{
		Normal,
		Infested
	}
}
