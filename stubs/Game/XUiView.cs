// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A view of a window, with the id its layout gives it.</summary>
public class XUiView
{
	public string id;
	public XUiController Controller;
}
