// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A block in the world: its type (an index into Block.list) and its per-position state.</summary>
public struct BlockValue
{
	public static readonly BlockValue Air = new BlockValue(0);

	public int type;
	public byte rotation;
	public byte meta;
	public int damage;
	/// <summary>A child cell of a multi-block, and where its parent stands relative to it.</summary>
	public bool ischild;
	public Vector3i parent;

	public BlockValue(int _type)
	{
		type = _type;
		rotation = 0;
		meta = 0;
		damage = 0;
		ischild = false;
		parent = Vector3i.zero;
	}

	public Block Block => Block.list[type];
	public bool isair => type == 0;
}
