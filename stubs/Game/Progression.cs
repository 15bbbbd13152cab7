// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;

/// <summary>An entity's progressions (attributes, skills, perks) by name.</summary>
public class Progression
{
	public EntityAlive parent;
	public int Level = 1;
	public readonly Dictionary<string, ProgressionValue> ProgressionValues = new Dictionary<string, ProgressionValue>(StringComparer.OrdinalIgnoreCase);
	public bool bProgressionStatsChanged;

	public Progression(EntityAlive _parent)
	{
		parent = _parent;
	}

	public int GetLevel() => Level;

	public ProgressionValue GetProgressionValue(string _name) => _name != null && ProgressionValues.TryGetValue(_name, out ProgressionValue value) ? value : null;

	public void SetLevel(string _name, int _level)
	{
		ProgressionValues[_name] = new ProgressionValue(_name, _level);
	}

	/// <summary>How many times the player came back from death.</summary>
	public int respawnsFromDeath;

	public void OnRespawnFromDeath() => respawnsFromDeath++;
}
