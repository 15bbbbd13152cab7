// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A window's view.</summary>
public class XUiV_Window : XUiView
{
}
