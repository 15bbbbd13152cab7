/// <summary>Runs a dialog requirement or action as the host does, with the ID and Value dialogs.xml gives it.</summary>
public static class TestDialog
{
	public static bool Check(BaseDialogRequirement requirement, string id, string value, EntityPlayer player, EntityNPC npc = null)
	{
		requirement.ID = id;
		requirement.Value = value;
		return requirement.CheckRequirement(player, npc);
	}

	public static void Perform(BaseDialogAction action, string id, string value, EntityPlayer player)
	{
		action.ID = id;
		action.Value = value;
		action.PerformAction(player);
	}
}
