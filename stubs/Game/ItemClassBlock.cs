// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The item of a block held in the hand.</summary>
public class ItemClassBlock : ItemClass
{
	public override bool IsBlock() => true;
}
