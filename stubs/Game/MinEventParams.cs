// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>What a fired event hands its buff actions: the entity it fired on and the other one, where, and the buff.</summary>
public class MinEventParams
{
	public EntityAlive Self;
	public EntityAlive Other;
	public Vector3 Position;
	public BuffValue Buff;
	public ItemValue ItemValue;
	/// <summary>The biome it happened in, and the damage it was about.</summary>
	public BiomeDefinition Biome;
	public DamageResponse DamageResponse;

	/// <summary>One set of parameters kept for firing events without making a new one each time.</summary>
	public static MinEventParams CachedEventParam = new MinEventParams();
	public bool IsLocal;
}
