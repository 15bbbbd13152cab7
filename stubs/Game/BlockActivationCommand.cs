// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One command a block offers when a player looks at it (its name, icon and whether it can be chosen now).</summary>
public struct BlockActivationCommand
{
	public string text;
	public bool enabled;

	public BlockActivationCommand(string _text, string _icon, bool _enabled, bool _highlighted = false)
	{
		text = _text;
		enabled = _enabled;
	}
}
