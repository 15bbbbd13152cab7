// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// One element of a window: its name (ID), its controller and the attributes its XML gives it.
/// An attribute holding {name} is bound: RefreshBindings asks the controller, then its parents,
/// for the value and sets the attribute to it.
/// </summary>
public class XUiView
{
	static readonly Regex binding = new Regex(@"\{([^{}]+)\}");

	public string id;
	public XUi xui;
	public XUiController Controller;
	public bool IsVisible = true;
	/// <summary>Set when the view must be drawn again.</summary>
	public bool isDirty;
	public Vector2i Position;
	public Vector2i Size;
	public string ToolTip = "";
	/// <summary>The attributes as last set, from the XML or from a binding.</summary>
	public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
	readonly Dictionary<string, string> bound = new Dictionary<string, string>();

	public string ID => id;

	public bool IsDirty
	{
		get => isDirty;
		set => isDirty = value;
	}

	/// <summary>The engine object that draws the view.</summary>
	public UnityEngine.Transform UiTransform => uiTransform ?? (uiTransform = new UnityEngine.GameObject(id).transform);

	UnityEngine.Transform uiTransform;

	public void ParseAttributeFromXml(string _name, string _value)
	{
		if (binding.IsMatch(_value))
		{
			bound[_name] = _value;
			return;
		}
		SetAttribute(_name, _value);
	}

	public virtual void SetAttribute(string _name, string _value)
	{
		Attributes[_name] = _value;
		if (_name == "visible")
		{
			IsVisible = bool.Parse(_value);
		}
		else if (_name == "pos")
		{
			string[] parts = _value.Split(',');
			Position = new Vector2i(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()));
		}
		else if (_name == "size")
		{
			string[] parts = _value.Split(',');
			Size = new Vector2i(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()));
		}
	}

	public void RefreshBindings()
	{
		foreach (KeyValuePair<string, string> pair in bound)
		{
			SetAttribute(pair.Key, binding.Replace(pair.Value, m => GetBindingValue(m.Groups[1].Value)));
		}
	}

	string GetBindingValue(string _name)
	{
		for (XUiController controller = Controller; controller != null; controller = controller.Parent)
		{
			string value = "";
			if (controller.GetBindingValue(ref value, _name))
			{
				return value;
			}
		}
		return "";
	}
}
