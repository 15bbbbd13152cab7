// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The editor's window to choose what a spawn block spawns.</summary>
public class GUIWindowEditBlockSpawnEntity : GUIWindow
{
	public static string ID = typeof(GUIWindowEditBlockSpawnEntity).Name;
	public Vector3i blockPos;
	public BlockValue blockValue;

	public void SetBlockValue(Vector3i _blockPos, BlockValue _blockValue)
	{
		blockPos = _blockPos;
		blockValue = _blockValue;
	}
}
