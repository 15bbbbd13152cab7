// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Xml.Linq;

/// <summary>The game's helpers for reading XML configs.</summary>
public static class XmlExtensions
{
	/// <summary>The attribute's value, or "" when the element lacks it.</summary>
	public static string GetAttribute(this XElement _element, string _name) => _element.Attribute(_name)?.Value ?? "";

	public static bool HasAttribute(this XElement _element, string _name) => _element.Attribute(_name) != null;
}
