// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using InControl;

/// <summary>The input actions of the UI.</summary>
public class PlayerActionsGUI
{
	public PlayerAction Cancel = new PlayerAction("GUI Cancel");
}
