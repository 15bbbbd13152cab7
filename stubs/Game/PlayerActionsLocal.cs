// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The local player's input actions, in sets.</summary>
public class PlayerActionsLocal
{
	public PlayerActionsGUI GUIActions = new PlayerActionsGUI();
}
