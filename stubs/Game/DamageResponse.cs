// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What a hit did to an entity: its source and how much damage it dealt.</summary>
public struct DamageResponse
{
	public DamageSource Source;
	public int Strength;
	public int ModStrength;
	public EnumBodyPartHit HitBodyPart;
}
