// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A selector that steps through values with its arrows.</summary>
public class XUiC_ComboBox<TValue> : XUiController
{
	public delegate void XUiEvent_ValueChanged(XUiController _sender, TValue _oldValue, TValue _newValue);

	public event XUiEvent_ValueChanged OnValueChanged;

	protected void ValueChanged(TValue _oldValue, TValue _newValue) => OnValueChanged?.Invoke(this, _oldValue, _newValue);
}
