// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The main menu window.</summary>
public class XUiC_MainMenu : XUiController
{
}
