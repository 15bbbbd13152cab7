// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>A marker on the map and compass: its class and where it stands.</summary>
public class NavObject
{
	public NavObjectClass NavObjectClass;
	public Vector3 position;
	public Entity TrackedEntity;
	public string name;
	public string spriteName;
	public bool IsActive;
	public bool UseOverrideColor;
	public Color OverrideColor;
	public bool usingLocalizationId;
	/// <summary>Set to leave the marker off the compass.</summary>
	public bool hiddenOnCompass;
}
