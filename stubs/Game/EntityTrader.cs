// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A trader NPC.</summary>
public class EntityTrader : EntityNPC
{
	/// <summary>The players whose quests from this trader were handled on their client.</summary>
	public readonly List<EntityPlayer> clientQuestsHandled = new List<EntityPlayer>();

	public void HandleClientQuests(EntityPlayer _player)
	{
		if (!clientQuestsHandled.Contains(_player))
		{
			clientQuestsHandled.Add(_player);
		}
	}
}
