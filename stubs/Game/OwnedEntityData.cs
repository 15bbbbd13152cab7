// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An entity a player owns (a drone, a turret), by its entity id.</summary>
public class OwnedEntityData
{
	public int entityId;
}
