// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A biome of biomes.xml: its id (from the biome map), its colour on the biome map and its name.</summary>
public class BiomeDefinition
{
	public static Dictionary<string, byte> nameToId;

	public byte m_Id;
	public uint m_uiColor;
	public string m_sBiomeName;
	/// <summary>How the biome raises the game stage: by a share of it, and by a bonus.</summary>
	public float GameStageMod;
	public float GameStageBonus;

	public enum BiomeType
	{
		Any,
		Snow,
		Forest,
		Desert
	}
}
