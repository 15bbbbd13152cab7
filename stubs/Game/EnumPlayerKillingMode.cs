// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Whom players may hurt (and whom their turrets shoot).</summary>
public enum EnumPlayerKillingMode
{
	NoKilling,
	KillAlliesOnly,
	KillStrangersOnly,
	KillEveryone
}
