/// <summary>A fresh host for one test: the game manager and its world, the network of one machine, the map's icons.</summary>
public static class TestWorld
{
	public static World Start()
	{
		GameManager.Instance = new GameManager();
		ConnectionManager.Instance = new ConnectionManager();
		NavObjectManager.Instance = new NavObjectManager();
		BlockPlaceholderMap.Instance = new BlockPlaceholderMap();
		return GameManager.Instance.World;
	}

	/// <summary>The registered block of that name, or a new one registered under it.</summary>
	public static T Block<T>(string _name) where T : global::Block, new()
	{
		return global::Block.GetBlockByName(_name) as T ?? global::Block.Register(_name, new T());
	}

	public static T Spawn<T>(this World _world, int _entityId) where T : Entity, new()
	{
		var entity = new T { entityId = _entityId };
		_world.SpawnEntityInWorld(entity);
		return entity;
	}

	/// <summary>Places a tile entity at a world position, in its chunk.</summary>
	public static T Place<T>(this World _world, T _te, Vector3i _pos) where T : TileEntity
	{
		_te.localChunkPos = World.toBlock(_pos);
		_world.GetChunkFromWorldPos(_pos).AddTileEntity(_te);
		return _te;
	}

	/// <summary>The registered item class of that name, or a new one registered under it.</summary>
	public static ItemClass Item(string _name)
	{
		return ItemClass.GetItemClass(_name) ?? ItemClass.Register(_name, new ItemClass());
	}

	/// <summary>Gives the entity its model: a scene object that holds it, as the host does on spawn.</summary>
	public static T WithModel<T>(this T _entity) where T : Entity
	{
		_entity.gameObject = new UnityEngine.GameObject(typeof(T).Name);
		_entity.gameObject.components.Add(_entity);
		return _entity;
	}
}
