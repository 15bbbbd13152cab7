// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A view that lays its children out in rows.</summary>
public class XUiV_Grid : XUiView
{
	public int Rows;
}
