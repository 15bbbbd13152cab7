/// <summary>
/// Starts the game event named by ID, passing the player for both entity arguments.
/// </summary>
public class DialogActionCallGameEventRebirth : BaseDialogAction
{
	public override void PerformAction(EntityPlayer player)
	{
		GameEventManager.Current.HandleAction(ID, player, player, false, "", "", false, true, "", null);
	}
}
