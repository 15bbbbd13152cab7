// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A buff as buffs.xml defines it.</summary>
public class BuffClass
{
	public string Name;
	public bool Hidden;
	public float InitialDurationMax;

	public BuffClass(string _name)
	{
		Name = _name;
	}
}
