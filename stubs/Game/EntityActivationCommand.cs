// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One thing a player can do to an entity they look at (talk, loot ...).</summary>
public struct EntityActivationCommand
{
	public string text;

	public EntityActivationCommand(string _text, string _icon, bool _enabled = true, bool _isMainCommand = false)
	{
		text = _text;
	}
}
