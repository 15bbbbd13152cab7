// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The dialog the player has open, and the NPC answering.</summary>
public class XUiM_Dialog
{
	public EntityNPC Respondent;
}
