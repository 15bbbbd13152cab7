// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One icon of the map's waypoint icon chooser; index is its place in the list.</summary>
public class XUiC_MapSubPopupEntry : XUiController
{
	public int index;

	/// <summary>Picking the icon shows the prompt for the waypoint's name.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void onPressed(XUiController _sender, int _mouseButton)
	{
		xui.GetWindow("mapAreaEnterWaypointName").IsVisible = true;
	}
}
