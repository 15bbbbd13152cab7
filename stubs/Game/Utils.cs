// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class Utils
{
	public static int Fastfloor(float _f) => (int)System.Math.Floor(_f);

	public static float FastLerp(float _a, float _b, float _t) => Mathf.Lerp(_a, _b, _t);

	/// <summary>The rotation that turns a particle effect to face out of the block face.</summary>
	public static Quaternion BlockFaceToRotation(BlockFace _blockFace)
	{
		switch (_blockFace)
		{
			case BlockFace.Bottom: return Quaternion.LookRotation(Vector3.down, Vector3.forward);
			case BlockFace.North: return Quaternion.LookRotation(Vector3.forward);
			case BlockFace.South: return Quaternion.LookRotation(-Vector3.forward);
			case BlockFace.East: return Quaternion.LookRotation(Vector3.right);
			case BlockFace.West: return Quaternion.LookRotation(Vector3.left);
			default: return Quaternion.LookRotation(Vector3.up, Vector3.forward);
		}
	}

	/// <summary>Puts the object and everything under it on the layer.</summary>
	public static void SetLayerRecursively(GameObject _go, int _layer)
	{
		_go.layer = _layer;
		foreach (Transform child in _go.transform.children)
		{
			SetLayerRecursively(child.gameObject, _layer);
		}
	}

	public static int FastMax(int _a, int _b) => _a > _b ? _a : _b;

	/// <summary>A colour in 16 bits: five bits each of red, green and blue.</summary>
	public static ushort ToColor5(this Color _color)
	{
		return (ushort)(((int)(Mathf.Clamp01(_color.r) * 31f) << 10) | ((int)(Mathf.Clamp01(_color.g) * 31f) << 5) | (int)(Mathf.Clamp01(_color.b) * 31f));
	}

	public static float FastAbs(float _f) => _f < 0f ? -_f : _f;

	public static float FastMax(float _a, float _b) => _a > _b ? _a : _b;

	/// <summary>The number written (with the format, if one is given) in the invariant culture.</summary>
	public static string ToCultureInvariantString(this float _f, string _format = null) => _f.ToString(_format, System.Globalization.CultureInfo.InvariantCulture);

	public static float FastMin(float _a, float _b) => _a < _b ? _a : _b;
}
