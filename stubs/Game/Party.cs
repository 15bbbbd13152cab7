// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A group of players playing together.</summary>
public class Party
{
	public List<EntityPlayer> MemberList = new List<EntityPlayer>();
}
