/// <summary>
/// The base of the mod's NPCs (traders, hires, bandits). A hire whose player set a post (stay,
/// guard) or a respawn point has bWillRespawn set: it is kept when the world would unload it
/// and comes back after death; despawning it clears the flag first.
/// </summary>
public class EntityAliveV2 : EntityNPC
{
    public bool bWillRespawn = false;
}
