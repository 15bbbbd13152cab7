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
	public bool bDead;
	/// <summary>The vehicle (or other entity) this one rides on.</summary>
	public Entity AttachedToEntity;
	public Vector3 rotation;
	public TileEntityLootContainer lootContainer;
	/// <summary>Kept when the world would unload it, to come back (hires with a post or a respawn point).</summary>
	public bool bWillRespawn;

	public Vector3 GetPosition() => position;

	public virtual bool IsAlive() => !IsDead();

	/// <summary>Marks the entity dead; the world then lets it go.</summary>
	public void SetDead() => bDead = true;

	public string GetDebugName() => GetType().Name + " " + entityId;

	public EntityClass EntityClass => EntityClass.list.TryGetValue(entityClass, out EntityClass value) ? value : null;

	/// <summary>The size set by SetScale.</summary>
	public Vector3 scale = Vector3.one;
	/// <summary>The render layer set by SetModelLayer.</summary>
	public int modelLayer;

	public virtual void SetScale(float _scale)
	{
		scale = new Vector3(_scale, _scale, _scale);
		if (transform != null)
		{
			transform.localScale = scale;
		}
	}

	public virtual void SetModelLayer(int _layerId, bool _force = false)
	{
		modelLayer = _layerId;
	}

	/// <summary>True once the entity is in the world and shown.</summary>
	public bool Spawned = true;
	public Vector3 motion;
	public EModelBase emodel;

	public float GetDistanceSq(Vector3 _pos) => (position - _pos).sqrMagnitude;

	public bool onGround;

	public virtual void SetPosition(Vector3 _pos, bool _bUpdatePhysics = true)
	{
		position = _pos;
	}

	public FastTags<TagGroup.Global> EntityTags;

	public bool HasAnyTags(FastTags<TagGroup.Global> _tags) => EntityTags.Test_AnySet(_tags);

	public bool HasAllTags(FastTags<TagGroup.Global> _tags) => EntityTags.Test_AllSet(_tags);

	/// <summary>Makes the entity of the class: takes the class's tags and properties.</summary>
	public virtual void Init(int _entityClass)
	{
		entityClass = _entityClass;
		EntityTags = EntityClass == null ? default(FastTags<TagGroup.Global>) : EntityClass.Tags;
		CopyPropertiesFromEntityClass();
	}

	public virtual void CopyPropertiesFromEntityClass()
	{
	}

	public virtual void OnAddedToWorld()
	{
	}

	/// <summary>Entities take no damage unless their kind says otherwise; returns the damage dealt.</summary>
	public virtual int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
	{
		return 0;
	}

	/// <summary>Saves the entity: its class, id and position.</summary>
	public virtual void Write(System.IO.BinaryWriter _bw, bool _bNetworkWrite)
	{
		_bw.Write(entityClass);
		_bw.Write(entityId);
		_bw.Write(position.x);
		_bw.Write(position.y);
		_bw.Write(position.z);
	}

	public virtual void Read(byte _version, System.IO.BinaryReader _br)
	{
		entityClass = _br.ReadInt32();
		entityId = _br.ReadInt32();
		position = new Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
	}

	/// <summary>What spawned the entity.</summary>
	public EnumSpawnerSource spawnerSource;
	/// <summary>Set when the entity is to be unloaded from the world.</summary>
	public bool markedForUnload;

	public void SetSpawnerSource(EnumSpawnerSource _spawnerSource) => spawnerSource = _spawnerSource;

	public virtual void MarkToUnload() => markedForUnload = true;

	public virtual void SetRotation(Vector3 _rot)
	{
		rotation = _rot;
	}

	public Vector3i GetBlockPosition() => World.worldToBlockPos(position);

	/// <summary>The loot list of the entity's container while alive, and the one it gets on death.</summary>
	public string lootListAlive = "";
	public string lootListOnDeath = "";

	public virtual bool IsDead() => bDead;

	public virtual string GetLootList() => IsDead() && !string.IsNullOrEmpty(lootListOnDeath) ? lootListOnDeath : lootListAlive;

	/// <summary>The commands a player looking at the entity may choose (talk, loot, ...); none by default.</summary>
	public virtual EntityActivationCommand[] GetActivationCommands(Vector3i _tePos, EntityAlive _entityFocusing) => new EntityActivationCommand[0];

	public float GetDistance(Entity _other) => Vector3.Distance(position, _other.position);
	/// <summary>The entity's marker on the map and compass, if it has one.</summary>
	public NavObject NavObject;

	/// <summary>Whether the world removes the entity when it falls out of the world.</summary>
	public virtual bool IsDeadIfOutOfWorld() => true;

	public virtual float GetEyeHeight() => 0f;

	/// <summary>The way the entity faces, flat on the ground (from its yaw).</summary>
	public Vector3 GetForwardVector()
	{
		float yaw = rotation.y * Mathf.Deg2Rad;
		return new Vector3(Mathf.Sin(yaw), 0f, Mathf.Cos(yaw));
	}

	public bool IsSpawned() => Spawned;

	/// <summary>The root of the entity's model.</summary>
	public Transform RootTransform => transform;

	/// <summary>Gives the entity a marker of the nav object class on the map and compass.</summary>
	public void AddNavObject(string _navObjectClass, string _spriteName, string _displayName)
	{
		NavObject = NavObjectManager.Instance.RegisterNavObject(_navObjectClass, this, _spriteName);
		if (_displayName != "")
		{
			NavObject.name = _displayName;
		}
	}

	/// <summary>Flags that sort entities into groups; attackers that share some with the target do not hurt it.</summary>
	public EntityFlags entityFlags;
}
