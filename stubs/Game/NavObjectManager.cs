// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The markers shown on the map and compass.</summary>
public class NavObjectManager
{
	public static NavObjectManager Instance;

	public readonly List<NavObject> NavObjectList = new List<NavObject>();

	public NavObject RegisterNavObject(string _className, Vector3 _position, string _spriteName = "", bool _hiddenOnCompass = false, Entity _owner = null)
	{
		var navObject = new NavObject { NavObjectClass = new NavObjectClass { NavObjectClassName = _className }, position = _position, spriteName = _spriteName, hiddenOnCompass = _hiddenOnCompass, TrackedEntity = _owner };
		NavObjectList.Add(navObject);
		return navObject;
	}

	public void UnRegisterNavObject(NavObject _navObject) => NavObjectList.Remove(_navObject);

	public void UnRegisterNavObjectByPosition(Vector3 _position, string _navObjectClass)
	{
		NavObjectList.RemoveAll(n => n.NavObjectClass?.NavObjectClassName == _navObjectClass && n.position == _position);
	}

	/// <summary>A marker that follows the entity.</summary>
	public NavObject RegisterNavObject(string _className, Entity _trackedEntity, string _spriteName = "", bool _hiddenOnCompass = false) => RegisterNavObject(_className, _trackedEntity.position, _spriteName, _hiddenOnCompass, _trackedEntity);
}
