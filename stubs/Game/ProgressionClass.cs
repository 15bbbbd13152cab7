// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A skill or perk as progression.xml declares it.</summary>
public class ProgressionClass
{
	public string Name;
	public string NameKey;
	public int MaxLevel;
	/// <summary>The name of the class (attribute, skill) this one sits under.</summary>
	public string ParentName;
	/// <summary>Every crafting level change handed to HandleCheckCrafting: (player, from, to).</summary>
	public readonly System.Collections.Generic.List<(EntityPlayerLocal player, int from, int to)> CraftingChecks = new System.Collections.Generic.List<(EntityPlayerLocal, int, int)>();

	/// <summary>Tells the player's crafting that this perk went from one level to another.</summary>
	public void HandleCheckCrafting(EntityPlayerLocal _player, int _oldLevel, int _newLevel)
	{
		CraftingChecks.Add((_player, _oldLevel, _newLevel));
	}

	/// <summary>
	/// One item a crafting perk unlocks, as its skill window shows it: the perk levels at which
	/// its quality tiers start (a single unlock level when it has no quality).
	/// </summary>
	public class DisplayData
	{
		public ProgressionClass Owner;
		public int[] QualityStarts = new int[0];
		public bool HasQuality;

		/// <summary>The next level at which something unlocks above the given one; 0 when all are unlocked.</summary>
		public int GetNextPoints(int _level)
		{
			foreach (int start in QualityStarts)
			{
				if (start > _level)
				{
					return start;
				}
			}
			return 0;
		}

		public bool IsComplete(int _level) => GetNextPoints(_level) == 0;
	}
}
