// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A dialog requirement as the host loads it from dialogs.xml (ID and Value are its attributes).</summary>
public abstract class BaseDialogRequirement
{
	public enum RequirementTypes
	{
		Buff,
		QuestStatus,
		Skill
	}

	public string ID = "";
	public string Value = "";

	public virtual RequirementTypes RequirementType => RequirementTypes.Buff;

	/// <summary>The text the dialog shows next to an option whose requirement is not met.</summary>
	public virtual string GetRequiredDescription(EntityPlayer player) => "";

	public abstract bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo);
}
