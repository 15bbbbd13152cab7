// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A dialog action as the host loads it from dialogs.xml (ID and Value are its attributes).</summary>
public abstract class BaseDialogAction
{
	public enum ActionTypes
	{
		AddBuff
	}

	public string ID = "";
	public string Value = "";

	public virtual ActionTypes ActionType => ActionTypes.AddBuff;

	public abstract void PerformAction(EntityPlayer player);
}

/// <summary>The host's dialog action that adds the buff named by ID to the player.</summary>
public class DialogActionAddBuff : BaseDialogAction
{
	public override void PerformAction(EntityPlayer player)
	{
		player.Buffs.AddBuff(ID);
	}
}
