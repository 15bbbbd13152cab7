// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class Entity
{
	public int entityId;
	public World world;
	public Vector3 position;
	public int entityClass;

	public EntityClass EntityClass => EntityClass.list.dict.TryGetValue(entityClass, out EntityClass value) ? value : null;
}
