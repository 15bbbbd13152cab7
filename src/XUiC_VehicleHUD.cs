
/// <summary>
/// Supplies the UI binding values for a cruise-control indicator that shows while the local player
/// rides an EntityVehicle. OnOpen captures the player, and Update refreshes every binding each
/// frame once the player is known.
/// </summary>
internal class XUiC_VehicleHUD : XUiController
{
	private EntityPlayerLocal LocalPlayer;

	private float currentTime;

	public override bool GetBindingValue(ref string value, string bindingName)
	{
		bool flag = false;
		// The indicator shows only while the player is attached to an EntityVehicle. Otherwise
		// each binding keeps its empty or hidden default.
		if ((bool)LocalPlayer && (bool)LocalPlayer.AttachedToEntity && LocalPlayer.AttachedToEntity is EntityVehicle)
		{
			flag = true;
		}
		switch (bindingName)
		{
		case "autoRunText":
			value = "";
			if (flag)
			{
				// An autoRun of 1 means normal cruise and 2 means fast. Any other value leaves the
				// text empty.
				if (RebirthVariables.autoRun == 1)
				{
					value = Localization.Get("ttCruiseNormal", false);
				}
				else if (RebirthVariables.autoRun == 2f)
				{
					value = Localization.Get("ttCruiseFast", false);
				}
			}
			return true;
		case "autoRunColor":
			value = "242, 236, 167, 128";
			if (flag)
			{
				if (RebirthVariables.autoRun == 1)
				{
					value = "242, 236, 167, 128";
				}
				else if (RebirthVariables.autoRun == 2f)
				{
					value = "86, 145, 78, 128";
				}
			}
			return true;
		case "autoRunPosition":
			// A y of -10000 moves the indicator off-screen.
			value = "0,-10000";
			if (flag && RebirthVariables.autoRun > 0)
			{
				// A bicycle puts the indicator at 0,250. Other vehicles put it at 0,300 with the
				// minimap enabled, otherwise at 0,50.
				value = ((!(LocalPlayer.AttachedToEntity.EntityClass.entityClassName.ToLower() == "vehiclebicycle")) ? (Settings.MinimapSettings.Enabled ? "0,300" : "0,50") : "0,250");
			}
			else
			{
				value = "0,-10000";
			}
			return true;
		default:
			return false;
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (!LocalPlayer && XUi.IsGameRunning())
		{
			LocalPlayer = base.xui.playerUI.entityPlayer;
		}
		IsDirty = true;
		RefreshBindings(_forceAll: true);
	}

	public override void Update(float _dt)
	{
		currentTime -= _dt;
		base.Update(_dt);
		if ((bool)LocalPlayer)
		{
			// This refreshes every frame, so autoRun changes appear at once.
			RefreshBindings(_forceAll: true);
		}
	}
}
