// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The map window's map view.</summary>
public class XUiC_MapArea : XUiController
{
}
