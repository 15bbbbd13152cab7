// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One entry of the map's right-click popup.</summary>
public class XUiC_MapPopupEntry : XUiController
{
}
