// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.IO;

/// <summary>A stack of items of one kind: the item and how many.</summary>
public class ItemStack
{
	public static readonly ItemStack Empty = new ItemStack(ItemValue.None, 0);

	public ItemValue itemValue;
	public int count;

	public ItemStack()
	{
		itemValue = ItemValue.None.Clone();
	}

	public ItemStack(ItemValue _itemValue, int _count)
	{
		itemValue = _itemValue;
		count = _count;
	}

	public bool IsEmpty() => count < 1 || itemValue.IsEmpty();

	public ItemStack Clone() => new ItemStack(itemValue.Clone(), count);

	/// <summary>How many of the item the slots hold.</summary>
	public static int CountIn(ItemStack[] _slots, ItemValue _itemValue)
	{
		int count = 0;
		foreach (ItemStack stack in _slots)
		{
			if (stack != null && !stack.IsEmpty() && stack.itemValue.type == _itemValue.type)
			{
				count += stack.count;
			}
		}
		return count;
	}

	/// <summary>The {itemtypeicon} and {hasitemtypeicon} bindings of a row showing the stack: its item class's ItemTypeIcon property.</summary>
	public static bool GetTypeIconBinding(ItemStack _stack, ref string _value, string _bindingName)
	{
		string icon = _stack?.itemValue.ItemClass?.Properties.GetString("ItemTypeIcon") ?? "";
		switch (_bindingName)
		{
			case "itemtypeicon":
				_value = icon;
				return true;
			case "hasitemtypeicon":
				_value = (icon != "").ToString();
				return true;
		}
		return false;
	}

	/// <summary>Takes up to _count of the item out of the slots; returns how many it took.</summary>
	public static int DecIn(ItemStack[] _slots, ItemValue _itemValue, int _count)
	{
		int taken = 0;
		foreach (ItemStack stack in _slots)
		{
			if (stack != null && !stack.IsEmpty() && stack.itemValue.type == _itemValue.type && taken < _count)
			{
				int take = System.Math.Min(stack.count, _count - taken);
				stack.count -= take;
				taken += take;
			}
		}
		return taken;
	}

	/// <summary>Adds the stack to a stack of the same item (items without quality), else to the first free slot; the slot's index, or -1 when it does not fit.</summary>
	public static int AddToItemStackArray(ItemStack[] _itemStackArr, ItemStack _itemStack, int _idxToIgnore = -1)
	{
		for (int i = 0; i < _itemStackArr.Length; i++)
		{
			if (i != _idxToIgnore && _itemStackArr[i] != null && !_itemStackArr[i].IsEmpty() && _itemStackArr[i].itemValue.type == _itemStack.itemValue.type && !_itemStack.itemValue.HasQuality)
			{
				_itemStackArr[i].count += _itemStack.count;
				return i;
			}
		}
		return PutInFreeSlot(_itemStackArr, _itemStack, _idxToIgnore);
	}

	/// <summary>Puts the stack in the first free slot but the one ignored; the slot's index, or -1 when none is free.</summary>
	static int PutInFreeSlot(ItemStack[] _slots, ItemStack _stack, int _idxToIgnore = -1)
	{
		for (int i = 0; i < _slots.Length; i++)
		{
			if (i != _idxToIgnore && (_slots[i] == null || _slots[i].IsEmpty()))
			{
				_slots[i] = _stack.Clone();
				return i;
			}
		}
		return -1;
	}

	/// <summary>Puts the stack in the first free slot; false when none is free.</summary>
	public static bool AddTo(ItemStack[] _slots, ItemStack _stack) => PutInFreeSlot(_slots, _stack) >= 0;

	/// <summary>Whether AddTo would find a slot for a stack: an empty one.</summary>
	public static bool HasRoomIn(ItemStack[] _slots) => System.Array.Exists(_slots, slot => slot == null || slot.IsEmpty());

	public static ItemStack[] CreateArray(int _size)
	{
		var stacks = new ItemStack[_size];
		for (int i = 0; i < _size; i++)
		{
			stacks[i] = Empty.Clone();
		}
		return stacks;
	}

	public void Write(BinaryWriter _bw)
	{
		itemValue.Write(_bw);
		_bw.Write(count);
	}

	public ItemStack Read(BinaryReader _br)
	{
		itemValue = new ItemValue();
		itemValue.Read(_br);
		count = _br.ReadInt32();
		return this;
	}

	/// <summary>One of the item of that name.</summary>
	public static ItemStack FromString(string _name) => new ItemStack(ItemClass.GetItem(_name), 1);
}
