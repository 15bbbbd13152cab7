// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using InControl;

public static class XUiUtils
{
	/// <summary>The markup that shows the action's key in a text.</summary>
	public static string GetBindingXuiMarkupString(PlayerAction _action) => "[action:" + _action.Name + "]";
}
