// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A group of players playing together.</summary>
public class Party
{
	public const int MaxPartySize = 8;

	public List<EntityPlayer> MemberList = new List<EntityPlayer>();

	/// <summary>The party's first member leads it.</summary>
	public EntityPlayer Leader => MemberList.Count > 0 ? MemberList[0] : null;

	public bool IsFull() => MemberList.Count >= MaxPartySize;

	/// <summary>Puts the player in the party of another player in the world, if any has one.</summary>
	public static void ServerHandleAutoJoinParty(EntityPlayer _player)
	{
		foreach (EntityPlayer other in _player.world.Players.list)
		{
			if (other != _player && other.Party != null)
			{
				other.Party.MemberList.Add(_player);
				_player.Party = other.Party;
				return;
			}
		}
	}

	/// <summary>A member's share of the kill experience: split evenly among the members.</summary>
	public int GetPartyXP(EntityPlayer _player, int _xp) => _xp / System.Math.Max(1, MemberList.Count);
}
