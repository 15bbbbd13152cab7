// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>The first transform of that name below this one, searched depth first.</summary>
	public static Transform FindInChilds(this Transform _t, string _name, bool _onlyActive = false)
	{
		foreach (Transform child in _t.children)
		{
			if (child.gameObject != null && child.gameObject.name == _name && (!_onlyActive || child.gameObject.activeSelf))
			{
				return child;
			}
			Transform found = child.FindInChilds(_name, _onlyActive);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
