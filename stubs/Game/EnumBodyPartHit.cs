// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The body part a hit landed on.</summary>
public enum EnumBodyPartHit
{
	None,
	Head
}
