// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An explosion's settings, as a block's or item's properties give them.</summary>
public class ExplosionData
{
	/// <summary>The particle effect of the blast; 0: no explosion.</summary>
	public int ParticleIndex;

	public ExplosionData(DynamicProperties _properties, object _effects)
	{
	}
}
