// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A particle effect to spawn: its asset, place, rotation, light and colour.</summary>
public class ParticleEffect
{
	static readonly HashSet<string> loaded = new HashSet<string>();

	public string debugName;
	public Vector3 pos;
	public Quaternion rot;
	public float lightValue;
	public Color color;
	public string soundName;
	public Transform parentTransform;

	public ParticleEffect(string _name, Vector3 _pos, Quaternion _rot, float _lightValue, Color _color)
	{
		debugName = _name;
		pos = _pos;
		rot = _rot;
		lightValue = _lightValue;
		color = _color;
	}

	public ParticleEffect(string _name, Vector3 _pos, Quaternion _rot, float _lightValue, Color _color, string _soundName, Transform _parentTransform) : this(_name, _pos, _rot, _lightValue, _color)
	{
		soundName = _soundName;
		parentTransform = _parentTransform;
	}

	public static bool IsAvailable(string _name) => loaded.Contains(_name);

	public static void LoadAsset(string _name) => loaded.Add(_name);
}
