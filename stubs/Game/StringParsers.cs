// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Globalization;
using UnityEngine;

public static class StringParsers
{
	/// <summary>Reads "x, y, z", with or without the brackets Vector3.ToString writes.</summary>
	public static Vector3 ParseVector3(string _input)
	{
		string[] parts = _input.Trim('(', ')', ' ').Split(',');
		return new Vector3(ParseFloat(parts[0]), ParseFloat(parts[1]), ParseFloat(parts[2]));
	}

	public static float ParseFloat(string _input) => float.Parse(_input.Trim(), CultureInfo.InvariantCulture);

	/// <summary>Reads a float from _input between _startIndex and _endIndex (-1: to the end).</summary>
	public static float ParseFloat(string _input, int _startIndex, int _endIndex, NumberStyles _style)
	{
		string part = _endIndex < 0 ? _input.Substring(_startIndex) : _input.Substring(_startIndex, _endIndex - _startIndex + 1);
		return float.Parse(part.Trim(), _style, CultureInfo.InvariantCulture);
	}

	public static bool ParseBool(string _input, int _startIndex = 0, int _endIndex = -1, bool _caseInsensitive = true) => bool.Parse(_input.Trim());

	public static bool TryParseBool(string _input, out bool _result, int _startIndex = 0, int _endIndex = -1, bool _trim = true)
	{
		string part = _endIndex < 0 ? _input.Substring(_startIndex) : _input.Substring(_startIndex, _endIndex - _startIndex + 1);
		return bool.TryParse(_trim ? part.Trim() : part, out _result);
	}
}
