// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A dialog requirement as the host loads it from dialogs.xml (ID and Value are its attributes).</summary>
public abstract class BaseDialogRequirement
{
	public string ID = "";
	public string Value = "";

	public abstract bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo);
}
