// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>Turns a colour into the "r,g,b,a" text a binding shows.</summary>
public class CachedStringFormatterXuiRgbaColor
{
	public string Format(Color32 _color) => _color.r + "," + _color.g + "," + _color.b + "," + _color.a;
}
