// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A button: a click on its view raises OnPressed.</summary>
public class XUiC_SimpleButton : XUiController
{
}
