// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A button: a click on its view raises OnPressed.</summary>
public class XUiC_SimpleButton : XUiController
{
	public event XUiEvent_OnPressEventHandler OnPressed;

	public override void Pressed(int _mouseButton)
	{
		base.Pressed(_mouseButton);
		OnPressed?.Invoke(this, _mouseButton);
	}
}
