// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One item: its type (an index into ItemClass.list) and its own state.</summary>
public class ItemValue
{
	public static readonly ItemValue None = new ItemValue(0);

	public int type;

	public ItemValue()
	{
	}

	public ItemValue(int _type, bool _bCreateDefaultParts = false)
	{
		type = _type;
	}

	public ItemClass ItemClass => type >= 0 && type < ItemClass.list.Length ? ItemClass.list[type] : null;

	public bool IsEmpty() => type == 0;

	public ItemValue Clone() => (ItemValue)MemberwiseClone();
}
