/// <summary>
/// Passes when no blood moon is visible. While one is visible, it fails from 21:55 through midnight
/// and at any hour before 22 minus the BloodMoonWarning setting.
/// </summary>
public class DialogRequirementIsntBloodMoonRebirth : BaseDialogRequirement
{
	public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
	{
		if (!SkyManager.IsBloodMoonVisible())
		{
			return true;
		}
		ulong worldTime = GameManager.Instance.World.worldTime;
		var (num, dayHour, dayMinute) = GameUtils.WorldTimeToElements(worldTime);

		var bloodmoondayhour = GamePrefs.GetInt(EnumGamePrefs.BloodMoonWarning);
		// With the warning at 8, minhour is 14.
		var minhour = 22 - bloodmoondayhour;
		if(dayHour == 21 && dayMinute >= 55 || dayHour >= 22 || dayHour < minhour) {
			return false;
		}
		return true;
	}
}
