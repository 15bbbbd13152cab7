/// <summary>Sets up the host's singletons a test needs: a fresh game manager with its world, and the single-machine network.</summary>
public static class TestWorld
{
	public static World Start()
	{
		GameManager.Instance = new GameManager();
		ConnectionManager.Instance = new ConnectionManager();
		return GameManager.Instance.World;
	}

	/// <summary>The registered block of that name, or a new one registered under it.</summary>
	public static T Block<T>(string _name) where T : global::Block, new()
	{
		return global::Block.GetBlockByName(_name) as T ?? global::Block.Register(_name, new T());
	}
}
