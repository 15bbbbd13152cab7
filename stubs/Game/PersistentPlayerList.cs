// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The players the game has seen, by platform id, kept between sessions.</summary>
public class PersistentPlayerList
{
	public readonly Dictionary<PlatformUserIdentifierAbs, PersistentPlayerData> Players = new Dictionary<PlatformUserIdentifierAbs, PersistentPlayerData>();

	/// <summary>The players in the world, by their entity id.</summary>
	public Dictionary<int, PersistentPlayerData> EntityToPlayerMap
	{
		get
		{
			var map = new Dictionary<int, PersistentPlayerData>();
			foreach (PersistentPlayerData data in Players.Values)
			{
				if (data.EntityId != -1)
				{
					map[data.EntityId] = data;
				}
			}
			return map;
		}
	}

	public PersistentPlayerData GetPlayerDataFromEntityID(int _entityId)
	{
		foreach (PersistentPlayerData data in Players.Values)
		{
			if (data.EntityId == _entityId)
			{
				return data;
			}
		}
		return null;
	}

	public PersistentPlayerData GetPlayerData(PlatformUserIdentifierAbs _userIdentifier) => _userIdentifier != null && Players.TryGetValue(_userIdentifier, out PersistentPlayerData data) ? data : null;
}
