// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>A player's UI: its windows, loaded by XUiFromXml, and the models of what they show.</summary>
public class XUi : MonoBehaviour
{
	public LocalPlayerUI playerUI;
	public XUiM_Dialog Dialog = new XUiM_Dialog();
	public readonly List<XUiV_Window> windows = new List<XUiV_Window>();
	public XUiC_CollectedItemList CollectedItemList = new XUiC_CollectedItemList();
	public XUiM_PlayerEquipment PlayerEquipment = new XUiM_PlayerEquipment();
	/// <summary>The vehicle whose window is open.</summary>
	public EntityVehicle vehicle;
	/// <summary>The loot container whose window is open.</summary>
	public TileEntityLootContainer lootContainer;
	public XUiM_AssembleItem AssembleItem = new XUiM_AssembleItem();

	/// <summary>The controller of the window group of that name; null when there is none.</summary>
	public XUiController FindWindowGroupByName(string _name) => (playerUI.windowManager.GetWindow(_name) as XUiWindowGroup)?.Controller;

	/// <summary>The controller the gamepad cursor is on.</summary>
	public XUiController CursorElement;

	public float BackgroundGlobalOpacity = 1f;
	public float ForegroundGlobalOpacity = 1f;

	XUiM_PlayerInventory playerInventory;

	public static bool IsGameRunning() => GameManager.Instance != null && GameManager.Instance.World != null;

	/// <summary>Runs once the windows are loaded: the UI takes its opacities from the settings.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init()
	{
		BackgroundGlobalOpacity = GamePrefs.GetFloat(EnumGamePrefs.OptionsUiBaseOpacity);
		ForegroundGlobalOpacity = GamePrefs.GetFloat(EnumGamePrefs.OptionsUiHudOpacity);
	}

	public XUiM_PlayerInventory PlayerInventory => playerInventory ?? (playerInventory = new XUiM_PlayerInventory(playerUI.entityPlayer) { xui = this });

	public XUiV_Window GetWindow(string _name) => windows.Find(w => w.id == _name);

	public XUiC_Radial RadialWindow = new XUiC_Radial();
}
