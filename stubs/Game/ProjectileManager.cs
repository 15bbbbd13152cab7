// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The projectiles stuck in the world as items to pick up, by id.</summary>
public static class ProjectileManager
{
	public static readonly Dictionary<int, Transform> projectiles = new Dictionary<int, Transform>();
	static int nextId = 1;

	/// <summary>Leaves a projectile of the item type stuck at the position, pointing along the direction; gives its id.</summary>
	public static int AddProjectileItem(Transform _transform, int _id, Vector3 _position, Vector3 _direction, int _itemValueType)
	{
		int id = _id >= 0 ? _id : nextId++;
		var projectile = new GameObject("projectile" + _itemValueType).transform;
		projectile.position = _position;
		projectile.rotation = Quaternion.LookRotation(_direction);
		projectiles[id] = projectile;
		return id;
	}

	public static Transform GetProjectile(int _id) => projectiles.TryGetValue(_id, out Transform projectile) ? projectile : null;
}
