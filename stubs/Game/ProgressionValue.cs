// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A player's level in one progression (attribute, skill or perk).</summary>
public class ProgressionValue
{
	public string Name;
	public int Level;
	/// <summary>The level with what buffs and items add; the bought level until something adds.</summary>
	public int calculatedLevel;
	public ProgressionClass ProgressionClass;

	/// <summary>The highest level the entity may buy: the class's maximum.</summary>
	public int CalculatedMaxLevel(EntityAlive _entity) => ProgressionClass.MaxLevel;

	public ProgressionValue(string _name, int _level = 0)
	{
		Name = _name;
		Level = _level;
		calculatedLevel = _level;
	}
}
