// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The map's right-click popup.</summary>
public class XUiC_MapPopupList : XUiController
{
	/// <summary>The set-waypoint entry: shows the waypoint icon chooser.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void onPressEntry2(XUiController _sender, int _mouseButton)
	{
		xui.GetWindow("mapAreaChooseWaypoint").IsVisible = true;
	}
}
