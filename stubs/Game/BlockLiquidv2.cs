// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>The water block; Color is the colour water has on the map.</summary>
public class BlockLiquidv2 : Block
{
	public static Color Color = new Color(0.2f, 0.35f, 0.6f);
}
