// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The players the AI director follows, by entity id.</summary>
public class AIDirectorPlayerManagementComponent
{
	public DictionaryList<int, AIDirectorPlayerState> trackedPlayers = new DictionaryList<int, AIDirectorPlayerState>();

	public void AddPlayer(EntityPlayer _player) => trackedPlayers.Add(_player.entityId, new AIDirectorPlayerState(_player));
}
