// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class XUiV_Label : XUiView
{
	public string Text = "";

	public override void SetAttribute(string _name, string _value)
	{
		base.SetAttribute(_name, _value);
		if (_name == "text")
		{
			Text = _value;
		}
	}
}
