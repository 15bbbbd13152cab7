// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Runtime.CompilerServices;

/// <summary>An entity's progressions (attributes, skills, perks) by name.</summary>
public class Progression
{
	public EntityAlive parent;
	public int Level = 1;
	public readonly DictionarySave<string, ProgressionValue> ProgressionValues = new DictionarySave<string, ProgressionValue>(StringComparer.OrdinalIgnoreCase);

	public DictionarySave<string, ProgressionValue> GetDict() => ProgressionValues;
	public bool bProgressionStatsChanged;
	/// <summary>The experience each level takes, and what is still missing to the next one.</summary>
	public int ExpPerLevel = 1000;
	public int ExpToNextLevel = 1000;

	public enum XPTypes
	{
		Kill,
		Other
	}

	public Progression(EntityAlive _parent)
	{
		parent = _parent;
	}

	public int GetLevel() => Level;

	/// <summary>Adds experience (counted in the cvar _cvarXPName too); each ExpPerLevel of it is a level up.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddLevelExp(int _exp, string _cvarXPName = "_xpOther", XPTypes _xpType = XPTypes.Other, bool useBonus = true, bool _notifyUI = true)
	{
		parent.Buffs.SetCustomVar(_cvarXPName, parent.Buffs.GetCustomVar(_cvarXPName) + _exp);
		ExpToNextLevel -= _exp;
		while (ExpToNextLevel <= 0)
		{
			Level++;
			ExpToNextLevel += ExpPerLevel;
		}
	}

	public ProgressionValue GetProgressionValue(string _name) => _name != null && ProgressionValues.TryGetValue(_name, out ProgressionValue value) ? value : null;

	public void SetLevel(string _name, int _level)
	{
		ProgressionValues[_name] = new ProgressionValue(_name, _level);
	}

	/// <summary>How many times the player came back from death.</summary>
	public int respawnsFromDeath;

	public void OnRespawnFromDeath() => respawnsFromDeath++;
}
