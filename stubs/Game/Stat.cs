// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One stat of an entity: its current value.</summary>
public class Stat
{
	public float Value;
}
