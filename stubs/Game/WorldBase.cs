// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The world as blocks see it; World is the one implementation.</summary>
public abstract class WorldBase
{
	public abstract BlockValue GetBlock(Vector3i _pos);
}
