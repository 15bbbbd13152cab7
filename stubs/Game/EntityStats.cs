// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>An entity's stats (health ...); keeps the buffs shown with them.</summary>
public class EntityStats
{
	public Stat Health = new Stat();
	public readonly List<BuffValue> ShownBuffs = new List<BuffValue>();

	public void EntityBuffAdded(BuffValue _buff) => ShownBuffs.Add(_buff);

	public void EntityBuffRemoved(BuffValue _buff) => ShownBuffs.Remove(_buff);
}
