// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One action (primary, secondary) of an item class.</summary>
public class ItemAction
{
}
