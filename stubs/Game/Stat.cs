// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One stat of an entity: its current value.</summary>
public class Stat
{
	public float Value;
	/// <summary>The top the stat can reach before modifiers, and what buffs and items add to it.</summary>
	public float BaseMax = 100f;
	public float MaxModifier;

	public float ModifiedMax => BaseMax + MaxModifier;
}
