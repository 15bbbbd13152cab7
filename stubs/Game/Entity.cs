// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class Entity : MonoBehaviour
{
	public int entityId;
	public int entityClass;
	/// <summary>Whether this machine only mirrors the entity that another one simulates.</summary>
	public bool isEntityRemote;
	public GameRandom rand = new GameRandom();
	public World world;
	public Vector3 position;
	/// <summary>The vehicle (or other entity) this one rides on.</summary>
	public Entity AttachedToEntity;
	public Vector3 rotation;
	public TileEntityLootContainer lootContainer;
	/// <summary>Kept when the world would unload it, to come back (hires with a post or a respawn point).</summary>
	public bool bWillRespawn;

	public Vector3 GetPosition() => position;

	public EntityClass EntityClass => EntityClass.list.TryGetValue(entityClass, out EntityClass value) ? value : null;

	/// <summary>The size set by SetScale.</summary>
	public float scale = 1f;
	/// <summary>The render layer set by SetModelLayer.</summary>
	public int modelLayer;

	public virtual void SetScale(float _scale)
	{
		scale = _scale;
	}

	public virtual void SetModelLayer(int _layerId, bool _force = false)
	{
		modelLayer = _layerId;
	}
}
