// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public static class RandomPositionGenerator
{
	/// <summary>A point in the direction from the start, at a random distance between the two.</summary>
	public static Vector3 CalcPositionInDirection(EntityAlive _entity, Vector3 _startPos, Vector3 _direction, float _minDistance, float _maxDistance)
	{
		return _startPos + _direction.normalized * _entity.rand.RandomRange(_minDistance, _maxDistance);
	}
}
