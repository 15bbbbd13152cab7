/// <summary>
/// Despawns the NPC whose entity id the player's "CurrentNPC" cvar holds. Without that cvar the id
/// stays -1 and nothing happens, as also when the entity isn't an EntityNPCRebirth.
/// </summary>
public class DialogActionDespawnEntityRebirth : DialogActionAddBuff
{
	public override BaseDialogAction.ActionTypes ActionType
	{
		get
		{
			return BaseDialogAction.ActionTypes.AddBuff;
		}
	}

	public override void PerformAction(EntityPlayer player)
	{
		int num = -1;
		bool flag = player.Buffs.HasCustomVar("CurrentNPC");
		if (flag)
		{
			num = (int)player.Buffs.GetCustomVar("CurrentNPC", 0f);
		}
		bool flag2 = num == -1;

		if (flag2)
		{
		}
		else
		{
			EntityNPCRebirth entityNPCRebirth = GameManager.Instance.World.GetEntity(num) as EntityNPCRebirth;
			bool flag3 = entityNPCRebirth == null;
			if (!flag3)
			{
				RebirthUtilities.DespawnEntity(entityNPCRebirth);
			}
		}
	}
}
