// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class EntityPlayerLocal : EntityPlayer
{
	public WaypointCollection Waypoints = new WaypointCollection();

	public LocalPlayerUI PlayerUI => LocalPlayerUI.GetUIForPlayer(this);

	public Vector3 GetDropPosition() => position;

	/// <summary>Shows the stack in the HUD's list of collected items.</summary>
	public void AddUIHarvestingItem(ItemStack _is, bool _bAddOnlyIfNotExisting = false) => PlayerUI.xui.CollectedItemList.AddItemStack(_is);
}
