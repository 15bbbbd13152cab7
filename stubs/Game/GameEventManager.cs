// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>Runs the game event sequences declared in gameevents.xml, by name; keeps what it ran.</summary>
public class GameEventManager
{
	public static GameEventManager Current;

	public readonly HashSet<string> GameEventSequences = new HashSet<string>();
	/// <summary>Every sequence run, in order: (name, requester, target).</summary>
	public readonly List<(string name, EntityPlayer requester, Entity target)> Handled = new List<(string, EntityPlayer, Entity)>();

	/// <summary>Runs the named sequence on the target; false when no sequence has that name.</summary>
	public bool HandleAction(string _name, EntityPlayer _requester, Entity _entity, bool _twitchActivated = false, string _extraData = "", string _tag = "", bool _crateShare = false, bool _allowRefunds = true, string _sequenceLink = "", object _ownerSeq = null)
	{
		if (!GameEventSequences.Contains(_name))
		{
			return false;
		}
		Handled.Add((_name, _requester, _entity));
		return true;
	}
}
