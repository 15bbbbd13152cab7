// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Xml.Linq;

/// <summary>
/// A buff action, as the host loads it from buffs.xml: each XML attribute of the action's element
/// is handed to ParseXmlAttribute; when its event fires, CanExecute and then Execute run with the
/// event's parameters.
/// </summary>
public abstract class MinEventActionBase
{
	public virtual bool CanExecute(MinEventTypes _eventType, MinEventParams _params) => true;

	public virtual void Execute(MinEventParams _params)
	{
	}

	public virtual bool ParseXmlAttribute(XAttribute _attribute) => false;
}
