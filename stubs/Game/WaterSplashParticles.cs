// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Splashes where a ray crosses water; keeps the rays it checked.</summary>
public class WaterSplashParticles
{
	public readonly List<(Vector3 origin, Vector3 direction, float distance, int entityId)> Checked = new List<(Vector3, Vector3, float, int)>();

	public void CheckCollision(Vector3 _origin, Vector3 _direction, float _distance, int _entityId) => Checked.Add((_origin, _direction, _distance, _entityId));
}
