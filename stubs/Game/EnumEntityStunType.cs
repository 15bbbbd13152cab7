// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>How an entity is stunned.</summary>
public enum EnumEntityStunType
{
	None,
	Prone,
	Getup
}

public static class EnumEntityStunTypeExtensions
{
	/// <summary>A stunned entity moves only once it is getting up (or not stunned).</summary>
	public static bool CanMove(this EnumEntityStunType _stun) => _stun == EnumEntityStunType.None || _stun == EnumEntityStunType.Getup;
}
