// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A skill or perk as progression.xml declares it.</summary>
public class ProgressionClass
{
	public string Name;
	public string NameKey;
	public int MaxLevel;
}
