// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A connected client: the player entity it plays.</summary>
public class ClientInfo
{
	public int entityId = -1;
}
