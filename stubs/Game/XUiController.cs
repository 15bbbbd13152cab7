// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The controller of a view; it finds its child controllers by their view's id.</summary>
public class XUiController
{
	public XUiView viewComponent;
	public readonly List<XUiController> Children = new List<XUiController>();

	public XUiController GetChildById(string _id)
	{
		foreach (XUiController child in Children)
		{
			if (child.viewComponent?.id == _id)
			{
				return child;
			}
			XUiController found = child.GetChildById(_id);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
