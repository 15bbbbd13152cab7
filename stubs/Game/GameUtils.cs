// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class GameUtils
{
	/// <summary>The first transform named _name below _parent, searched depth first.</summary>
	public static Transform FindDeepChild(Transform _parent, string _name)
	{
		foreach (Transform child in _parent.children)
		{
			if (child.gameObject != null && child.gameObject.name == _name)
			{
				return child;
			}
			Transform found = FindDeepChild(child, _name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
