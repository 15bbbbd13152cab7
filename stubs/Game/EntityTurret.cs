// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A placed turret (junk turret, drone turret) as an entity: its owner may pick it up, back to the item it was placed from.</summary>
public class EntityTurret : EntityAlive
{
	public ItemValue OriginalItemValue = ItemValue.None;

	public bool CanInteract(int _interactingEntityId) => _interactingEntityId == belongsPlayerId;
}
