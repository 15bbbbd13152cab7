/// <summary>
/// The base of the mod's NPCs (traders, hires, bandits): the dialogs find the NPC a player talks
/// to, or the one stored in the player's CurrentNPC cvar, as this class.
/// </summary>
public class EntityAliveV2 : EntityNPC
{
}
