// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The UI's view of the vehicle the player works on.</summary>
public class XUiM_Vehicle
{
	/// <summary>The repair button: one repair kit from the backpack repairs the vehicle fully.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool RepairVehicle(XUi _xui, Vehicle vehicle = null)
	{
		vehicle = vehicle ?? _xui.vehicle.GetVehicle();
		if (vehicle.GetRepairAmountNeeded() <= 0 || _xui.playerUI.entityPlayer.bag.DecItem(ItemClass.GetItem("resourceRepairKit"), 1) < 1)
		{
			return false;
		}
		vehicle.RepairParts(vehicle.GetRepairAmountNeeded(), 1f);
		return true;
	}
}
