// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The cells of a block that spans several (its children point to their parent).</summary>
public class MultiBlockArray
{
	public Vector3i GetParentPos(Vector3i _childPos, BlockValue _blockValue) => _childPos + _blockValue.parent;
}
