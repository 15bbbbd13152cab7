// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The editor's window to edit a block's value.</summary>
public class GUIWindowEditBlockValue : GUIWindow
{
	public static string ID = typeof(GUIWindowEditBlockValue).Name;
	public Vector3i blockPos;
	public BlockFace blockFace;

	public void SetBlock(Vector3i _blockPos, BlockFace _blockFace)
	{
		blockPos = _blockPos;
		blockFace = _blockFace;
	}
}
