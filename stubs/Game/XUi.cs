// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

public class XUi
{
	public LocalPlayerUI playerUI;
	public XUiM_Dialog Dialog = new XUiM_Dialog();
	public readonly List<XUiV_Window> windows = new List<XUiV_Window>();
	public XUiC_CollectedItemList CollectedItemList = new XUiC_CollectedItemList();
	public XUiM_PlayerEquipment PlayerEquipment = new XUiM_PlayerEquipment();
	/// <summary>The vehicle whose window is open.</summary>
	public EntityVehicle vehicle;

	XUiM_PlayerInventory playerInventory;

	public XUiM_PlayerInventory PlayerInventory => playerInventory ?? (playerInventory = new XUiM_PlayerInventory(playerUI.entityPlayer) { xui = this });

	public XUiV_Window GetWindow(string _name) => windows.Find(w => w.id == _name);
}
