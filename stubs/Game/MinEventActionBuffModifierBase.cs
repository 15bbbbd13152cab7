// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Xml.Linq;

/// <summary>
/// A targeted buff action that names buffs: "buff" is a comma list of buff names, "weights" a comma
/// list of chances for them (0 to 1), "fireOneBuff" true picks one of them by weight.
/// </summary>
public class MinEventActionBuffModifierBase : MinEventActionTargetedBase
{
	public string[] buffNames = new string[0];
	public float[] buffWeights;
	public bool buffOneOnly;

	public override bool ParseXmlAttribute(XAttribute _attribute)
	{
		if (base.ParseXmlAttribute(_attribute))
		{
			return true;
		}
		switch (_attribute.Name.LocalName)
		{
			case "buff":
				buffNames = _attribute.Value.Split(',');
				return true;
			case "weights":
				buffWeights = Array.ConvertAll(_attribute.Value.Split(','), StringParsers.ParseFloat);
				return true;
			case "fireOneBuff":
				buffOneOnly = StringParsers.ParseBool(_attribute.Value);
				return true;
		}
		return false;
	}
}
