// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Which limbs an entity has lost.</summary>
public class BodyDamage
{
	/// <summary>False once the entity has lost its limbs (a crawler without arms ...).</summary>
	public bool HasLimbs = true;
	public EnumEntityStunType CurrentStun;
}
