// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What an entity wears, one item per slot.</summary>
public class Equipment
{
	ItemValue[] slots = new ItemValue[0];

	public ItemValue[] GetItems() => slots;

	public void SetSlotItem(int _idx, ItemValue _value, bool _isLocal = true)
	{
		if (_idx >= slots.Length)
		{
			System.Array.Resize(ref slots, _idx + 1);
		}
		slots[_idx] = _value;
	}
}
