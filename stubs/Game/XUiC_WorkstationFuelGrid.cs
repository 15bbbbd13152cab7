// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The fuel slots of a workstation window, with its on/off button (label "onoff") and flame icon
/// ("flameIcon"). WorkstationData is the workstation the window was opened for.
/// </summary>
public class XUiC_WorkstationFuelGrid : XUiController
{
	public XUiM_Workstation WorkstationData;
	public XUiC_ItemStack[] itemControllers = new XUiC_ItemStack[0];
	public XUiController<XUiV_Label> onOffLabel;
	public XUiController<XUiV_Sprite> flameIcon;
	public bool isOn;
	public string turnOn;
	public string turnOff;
	public Color flameOnColor = new Color(1f, 0.5f, 0f);
	public Color flameOffColor = Color.grey;

	public override void Init()
	{
		base.Init();
		itemControllers = GetChildrenByType<XUiC_ItemStack>();
		onOffLabel = GetChildById("onoff") as XUiController<XUiV_Label>;
		flameIcon = GetChildById("flameIcon") as XUiController<XUiV_Sprite>;
		turnOn = Localization.Get("xuiTurnOn");
		turnOff = Localization.Get("xuiTurnOff");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void TurnOn()
	{
		if (!isOn)
		{
			Audio.Manager.PlayInsidePlayerHead("forge_burn_fuel");
		}
		isOn = true;
		WorkstationData.SetIsBurning(true);
		onOffLabel.ViewComponent.Text = turnOff;
		flameIcon.ViewComponent.Color = flameOnColor;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void TurnOff()
	{
		if (isOn)
		{
			Audio.Manager.PlayInsidePlayerHead("forge_fire_die");
		}
		isOn = false;
		WorkstationData.SetIsBurning(false);
		onOffLabel.ViewComponent.Text = turnOn;
		itemControllers[0].UnlockStack();
		flameIcon.ViewComponent.Color = flameOffColor;
	}
}
