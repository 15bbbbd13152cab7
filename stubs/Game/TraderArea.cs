// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The protected area around a trader: from Position, Size blocks along each axis.</summary>
public class TraderArea
{
	public Vector3i Position;
	public Vector3i PrefabSize;

	public TraderArea(Vector3i _pos, Vector3i _size)
	{
		Position = _pos;
		PrefabSize = _size;
	}

	public bool IsWithinBounds(Vector3i _pos)
	{
		return _pos.x >= Position.x && _pos.x < Position.x + PrefabSize.x && _pos.y >= Position.y && _pos.y < Position.y + PrefabSize.y && _pos.z >= Position.z && _pos.z < Position.z + PrefabSize.z;
	}
}
