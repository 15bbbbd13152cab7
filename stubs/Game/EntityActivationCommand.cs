// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One command an entity offers when a player looks at it (its name, icon and whether it can be chosen now).</summary>
public struct EntityActivationCommand
{
	public string text;
	public string icon;
	public bool enabled;

	public EntityActivationCommand(string _text, string _icon, bool _enabled)
	{
		text = _text;
		icon = _icon;
		enabled = _enabled;
	}
}
