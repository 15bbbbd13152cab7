// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An NPC as npcs.xml declares it.</summary>
public class NPCInfo
{
	public byte QuestFaction;
}
