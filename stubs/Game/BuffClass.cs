// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A buff as buffs.xml defines it.</summary>
public class BuffClass
{
	public string Name;
	public bool Hidden;
	public float InitialDurationMax;
	/// <summary>Whether death ends the buff, and the damage it does over time (None: none).</summary>
	public bool RemoveOnDeath = true;
	public EnumDamageTypes DamageType;

	public BuffClass(string _name)
	{
		Name = _name;
	}
}
