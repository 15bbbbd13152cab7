// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class EntityNPC : EntityAlive
{
	/// <summary>What npcs.xml says of this NPC: for a trader, the faction its jobs count toward.</summary>
	public NPCInfo NPCInfo;
}
