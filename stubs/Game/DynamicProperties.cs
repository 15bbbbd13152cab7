// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Globalization;

/// <summary>The property values an XML config gives a block, item or entity class.</summary>
public class DynamicProperties
{
	public DictionarySave<string, string> Values = new DictionarySave<string, string>();
	/// <summary>The nested property groups, by name.</summary>
	public DictionarySave<string, DynamicProperties> Classes = new DictionarySave<string, DynamicProperties>();

	public bool Contains(string _name) => Values.ContainsKey(_name);

	public string GetString(string _name) => Values.TryGetValue(_name, out string value) ? value : "";

	public void SetValue(string _name, string _value) => Values[_name] = _value;

	public void ParseString(string _name, ref string _value)
	{
		if (Values.TryGetValue(_name, out string value))
		{
			_value = value;
		}
	}

	public void ParseInt(string _name, ref int _value)
	{
		if (Values.TryGetValue(_name, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int parsed))
		{
			_value = parsed;
		}
	}

	public void ParseFloat(string _name, ref float _value)
	{
		if (Values.TryGetValue(_name, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float parsed))
		{
			_value = parsed;
		}
	}

	public void ParseBool(string _name, ref bool _value)
	{
		if (Values.TryGetValue(_name, out string value) && bool.TryParse(value, out bool parsed))
		{
			_value = parsed;
		}
	}
}
