// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A window group of xui.xml: the window manager opens it by its id; its controller holds the windows.</summary>
public class XUiWindowGroup : GUIWindow
{
	public XUi xui;
	public XUiController Controller;

	public string ID => Id;

	public override void OnOpen() => Controller.OnOpen();

	public override void OnClose() => Controller.OnClose();
}
