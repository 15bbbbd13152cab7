// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The world: its entities, blocks and tile entities in maps, its chunks, and its clock.</summary>
public class World : WorldBase
{
	public GameManager gameManager;
	public ulong worldTime;
	public AIDirector aiDirector;
	/// <summary>The sky's colours where the local player is.</summary>
	public BiomeAtmosphereEffects BiomeAtmosphereEffects = new BiomeAtmosphereEffects();
	/// <summary>The main chunk cluster (ChunkClusters[0]).</summary>
	public ChunkCluster ChunkCache
	{
		get => ChunkClusters[0];
		set => ChunkClusters[0] = value;
	}
	public readonly DictionaryList<int, Entity> Entities = new DictionaryList<int, Entity>();
	public readonly DictionaryList<int, EntityPlayer> Players = new DictionaryList<int, EntityPlayer>();
	public readonly Dictionary<Vector3i, BlockValue> blocks = new Dictionary<Vector3i, BlockValue>();
	public readonly Dictionary<Vector3i, TileEntity> tileEntities = new Dictionary<Vector3i, TileEntity>();
	public readonly List<TraderArea> TraderAreas = new List<TraderArea>();

	readonly GameRandom random = new GameRandom(1);
	WorldBlockTicker wbt;

	public override GameManager GetGameManager() => gameManager;

	public static Vector3i worldToBlockPos(Vector3 _worldPos) => new Vector3i(Mathf.FloorToInt(_worldPos.x), Mathf.FloorToInt(_worldPos.y), Mathf.FloorToInt(_worldPos.z));

	public override GameRandom GetGameRandom() => random;

	public override WorldBlockTicker GetWBT() => wbt ?? (wbt = new WorldBlockTicker(this));

	/// <summary>A client's world is remote: true while this machine answers as a client; a single player's never is.</summary>
	public bool IsRemote() => ConnectionManager.Instance != null && !ConnectionManager.Instance.IsServer && !ConnectionManager.Instance.IsSinglePlayer;

	public TraderArea GetTraderAreaAt(Vector3i _pos) => TraderAreas.Find(area => area.IsWithinBounds(_pos));
	/// <summary>The prefabs (POIs) placed in the world.</summary>
	public readonly List<PrefabInstance> prefabInstances = new List<PrefabInstance>();

	/// <summary>Adds to _list every POI whose footprint meets the x/z rectangle.</summary>
	public void GetPOIsAtXZ(int _xMin, int _xMax, int _zMin, int _zMax, List<PrefabInstance> _list)
	{
		foreach (PrefabInstance pi in prefabInstances)
		{
			if (pi.boundingBoxPosition.x <= _xMax && pi.boundingBoxPosition.x + pi.boundingBoxSize.x > _xMin && pi.boundingBoxPosition.z <= _zMax && pi.boundingBoxPosition.z + pi.boundingBoxSize.z > _zMin)
			{
				_list.Add(pi);
			}
		}
	}

	/// <summary>The POI whose footprint holds the position; with _checkTags, only ones not tagged hideui.</summary>
	public PrefabInstance GetPOIAtPosition(Vector3 _position, bool _checkTags = true)
	{
		foreach (PrefabInstance pi in prefabInstances)
		{
			if (pi.Contains(Mathf.FloorToInt(_position.x), Mathf.FloorToInt(_position.z)) && (!_checkTags || !pi.prefab.Tags.Test_AnySet(FastTags<TagGroup.Poi>.Parse("hideui"))))
			{
				return pi;
			}
		}
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public bool IsWithinTraderArea(Vector3i _worldBlockPos) => GetTraderAreaAt(_worldBlockPos) != null;

	/// <summary>Blocks are placed outside trader areas only, unless the block is allowed there.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public bool CanPlaceBlockAt(Vector3i blockPos, PersistentPlayerData lpRelative, bool traderAllowed = false) => traderAllowed || !IsWithinTraderArea(blockPos);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override bool CanPickupBlockAt(Vector3i blockPos, PersistentPlayerData lpRelative) => !IsWithinTraderArea(blockPos) && base.CanPickupBlockAt(blockPos, lpRelative);

	/// <summary>The world goes away: every entity leaves it.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UnloadWorld()
	{
		foreach (Entity entity in new List<Entity>(Entities.list))
		{
			RemoveEntity(entity.entityId, EnumRemoveEntityReason.Unloaded);
		}
	}

	/// <summary>The tile entity an entity carries (its loot container), by the entity's id.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public TileEntity GetTileEntity(int _entityId) => GetEntity(_entityId)?.lootContainer;

	public void SpawnEntityInWorld(Entity _entity)
	{
		_entity.world = this;
		Entities.Add(_entity.entityId, _entity);
		if (_entity is EntityPlayer player)
		{
			Players.Add(player.entityId, player);
		}
	}

	public Entity RemoveEntity(int _entityId, EnumRemoveEntityReason _reason)
	{
		Entity entity = GetEntity(_entityId);
		Entities.Remove(_entityId);
		Players.Remove(_entityId);
		return entity;
	}

	public override Entity GetEntity(int _entityId) => Entities.dict.TryGetValue(_entityId, out Entity entity) ? entity : null;

	public int GetPrimaryPlayerId() => GetPrimaryPlayer()?.entityId ?? -1;

	public EntityPlayerLocal GetPrimaryPlayer()
	{
		foreach (EntityPlayer player in Players.list)
		{
			if (player is EntityPlayerLocal local)
			{
				return local;
			}
		}
		return null;
	}

	/// <summary>The entities inside the box, but for the one excluded.</summary>
	public List<Entity> GetEntitiesInBounds(Entity _excludeEntity, Bounds _bb) => Entities.list.FindAll(entity => entity != _excludeEntity && _bb.Contains(entity.position));

	public List<Entity> GetEntitiesInBounds(Type _class, Bounds _bb, List<Entity> _list)
	{
		foreach (Entity entity in Entities.list)
		{
			if (_class.IsInstanceOfType(entity) && _bb.Contains(entity.position))
			{
				_list.Add(entity);
			}
		}
		return _list;
	}

	public static Vector3i toChunkXZ(Vector3i _pos) => new Vector3i(_pos.x >> 4, 0, _pos.z >> 4);

	/// <summary>A block's position inside its chunk.</summary>
	public static Vector3i toBlock(Vector3i _pos) => new Vector3i(_pos.x & 15, _pos.y, _pos.z & 15);

	/// <summary>The chunk that holds the block, from the chunk cache; an empty one is made where none is loaded.</summary>
	public override Chunk GetChunkFromWorldPos(Vector3i _blockPos)
	{
		Vector3i xz = toChunkXZ(_blockPos);
		long key = WorldChunkCache.MakeChunkKey(xz.x, xz.z, 0);
		if (!ChunkCache.chunks.TryGetValue(key, out Chunk chunk))
		{
			chunk = new Chunk { X = xz.x, Z = xz.z, world = this };
			ChunkCache.AddChunkSync(chunk);
		}
		return chunk;
	}

	public override BlockValue GetBlock(Vector3i _pos) => blocks.TryGetValue(_pos, out BlockValue value) ? value : BlockValue.Air;

	public override BlockValue GetBlock(int _clrIdx, Vector3i _pos) => GetBlock(_pos);

	/// <summary>Sets a block: the block that goes is told it was removed, the one that comes that it was added.</summary>
	public override void SetBlockRPC(Vector3i _blockPos, BlockValue _blockValue)
	{
		BlockValue old = GetBlock(_blockPos);
		if (_blockValue.isair)
		{
			blocks.Remove(_blockPos);
		}
		else
		{
			blocks[_blockPos] = _blockValue;
		}
		if (old.type == _blockValue.type)
		{
			return;
		}
		Chunk chunk = GetChunkFromWorldPos(_blockPos);
		if (!old.isair)
		{
			old.Block.OnBlockRemoved(this, chunk, _blockPos, old);
		}
		if (!_blockValue.isair)
		{
			_blockValue.Block.OnBlockAdded(this, chunk, _blockPos, _blockValue);
		}
	}

	public override void SetBlockRPC(int _clrIdx, Vector3i _blockPos, BlockValue _blockValue) => SetBlockRPC(_blockPos, _blockValue);

	public override TileEntity GetTileEntity(int _clrIdx, Vector3i _pos) => GetTileEntity(_pos);

	public TileEntity GetTileEntity(Vector3i _pos) => tileEntities.TryGetValue(_pos, out TileEntity te) ? te : null;

	/// <summary>The position moved down onto the first solid block below it (up to 10 blocks), else as it is.</summary>
	public Vector3 FindSupportingBlockPos(Vector3 _pos)
	{
		Vector3i bp = worldToBlockPos(_pos);
		for (int i = 0; i < 10; i++, bp.y--)
		{
			if (!GetBlock(new Vector3i(bp.x, bp.y - 1, bp.z)).isair)
			{
				return new Vector3(_pos.x, bp.y, _pos.z);
			}
		}
		return _pos;
	}
	/// <summary>The playable area on x/z: positions outside are clamped to it.</summary>
	public Vector3i worldMin = new Vector3i(-4096, 0, -4096);
	public Vector3i worldMax = new Vector3i(4096, 0, 4096);

	/// <summary>The height of the highest block at x/z (0 where there is none).</summary>
	public int GetHeight(int _x, int _z) => Top(_x, _z, 0);

	/// <summary>The highest y + _above of the blocks at x/z, at least 0.</summary>
	int Top(int _x, int _z, int _above)
	{
		int height = 0;
		foreach (Vector3i pos in blocks.Keys)
		{
			if (pos.x == _x && pos.z == _z && pos.y + _above > height)
			{
				height = pos.y + _above;
			}
		}
		return height;
	}

	public bool IsPositionAvailable(int _clrIdx, Vector3 _position) => ClampToValidWorldPos(_position) == _position;

	public Vector3 ClampToValidWorldPos(Vector3 _position) => new Vector3(Mathf.Clamp(_position.x, worldMin.x, worldMax.x), _position.y, Mathf.Clamp(_position.z, worldMin.z, worldMax.z));

	/// <summary>A player fits there: the block at the position and the one above are air.</summary>
	public bool CanPlayersSpawnAtPos(Vector3 _pos, bool _bAllowToSpawnOnAirPos = false)
	{
		Vector3i blockPos = worldToBlockPos(_pos);
		return GetBlock(blockPos).isair && GetBlock(blockPos + Vector3i.up).isair;
	}

	/// <summary>How far the terrain surface sits below the top of its block; the stand-in's blocks are whole.</summary>
	public float GetTerrainOffset(int _clrIdx, Vector3i _blockPos) => 0f;

	/// <summary>Sets a block's state where it stands, telling nobody (SetBlockRPC sends it out).</summary>
	public void SetBlock(int _clrIdx, Vector3i _pos, BlockValue _blockValue, bool _isChangeDensity, bool _isChangeTexture)
	{
		blocks[_pos] = _blockValue;
	}

	/// <summary>The top of the highest block at the x/z position (0 where there is none).</summary>
	public float GetHeightAt(float _x, float _z) => Top(Mathf.FloorToInt(_x), Mathf.FloorToInt(_z), 1);

	public NetEntityDistribution entityDistributer = new NetEntityDistribution();
}
