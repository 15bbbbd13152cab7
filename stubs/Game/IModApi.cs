// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The host's mod entry point: the host finds the class that implements it and calls InitMod.</summary>
public interface IModApi
{
	void InitMod(Mod _modInstance);
}
