// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A picture from the UI's atlas, named by SpriteName.</summary>
public class XUiV_Sprite : XUiView
{
	public string spriteName = "";
	public UnityEngine.Color Color = UnityEngine.Color.white;

	public string SpriteName
	{
		get => spriteName;
		set => spriteName = value;
	}

	public override void SetAttribute(string _name, string _value)
	{
		base.SetAttribute(_name, _value);
		if (_name == "sprite")
		{
			spriteName = _value;
		}
	}
}
