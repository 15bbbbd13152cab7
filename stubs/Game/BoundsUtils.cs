// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class BoundsUtils
{
	public static Bounds BoundsForMinMax(float _minX, float _minY, float _minZ, float _maxX, float _maxY, float _maxZ)
	{
		return new Bounds { min = new Vector3(_minX, _minY, _minZ), max = new Vector3(_maxX, _maxY, _maxZ) };
	}
}
