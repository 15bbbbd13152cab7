// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class BlockPlacement
{
	/// <summary>Where and how a block is to be placed.</summary>
	public struct Result
	{
		public Vector3i blockPos;
		public BlockValue blockValue;
	}
}
