// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A player's toolbelt: its slots, the one held, and the state of each slot's item actions.</summary>
public class Inventory
{
	public ItemStack[] items = new ItemStack[10];
	public int holdingItemIdx;
	readonly System.Collections.Generic.Dictionary<(int, int), ItemActionData> actionData = new System.Collections.Generic.Dictionary<(int, int), ItemActionData>();

	public ItemValue holdingItemItemValue => items[holdingItemIdx]?.itemValue ?? ItemValue.None;

	/// <summary>The state of one action (0 primary, 1 secondary) of the item in the slot, made by the action when first asked.</summary>
	public ItemActionData GetItemActionDataInSlot(int _slotIdx, int _actionIdx)
	{
		if (!actionData.TryGetValue((_slotIdx, _actionIdx), out ItemActionData data))
		{
			ItemStack stack = items[_slotIdx];
			ItemClass itemClass = ItemClassIn(_slotIdx);
			var invData = new ItemInventoryData { itemValue = stack?.itemValue ?? ItemValue.None, slotIdx = _slotIdx };
			ItemAction action = itemClass.Actions[_actionIdx];
			data = action != null ? action.CreateModifierData(invData, _actionIdx) : new ItemActionData { invData = invData, indexInEntityOfAction = _actionIdx };
			actionData[(_slotIdx, _actionIdx)] = data;
		}
		return data;
	}

	/// <summary>Puts the stack in the slot; its actions start afresh.</summary>
	public void SetItem(int _idx, ItemStack _itemStack)
	{
		items[_idx] = _itemStack;
		slotData.Remove(_idx);
		for (int i = 0; i < 3; i++)
		{
			actionData.Remove((_idx, i));
		}
	}

	public int GetItemCount(ItemValue _itemValue, bool _bConsiderTexture = false, int _seed = -1, int _meta = -1, bool _ignoreModdedItems = true) => ItemStack.CountIn(items, _itemValue);

	public int DecItem(ItemValue _itemValue, int _count, bool _ignoreModdedItems = false, IList<ItemStack> _removedItems = null) => ItemStack.DecIn(items, _itemValue, _count);

	public bool AddItem(ItemStack _itemStack) => ItemStack.AddTo(items, _itemStack);

	public void Clear() => System.Array.Clear(items, 0, items.Length);

	/// <summary>What the hand holds when its slot is empty.</summary>
	public ItemClass bareHandItem = new ItemClass { Name = "meleeHandPlayer" };

	/// <summary>The item class in the slot, or the bare hand.</summary>
	ItemClass ItemClassIn(int _slotIdx)
	{
		ItemStack stack = items[_slotIdx];
		return stack == null || stack.IsEmpty() || stack.itemValue.ItemClass == null ? bareHandItem : stack.itemValue.ItemClass;
	}

	public ItemClass holdingItem => ItemClassIn(holdingItemIdx);
	/// <summary>How many times the held item was set up again.</summary>
	public int holdingItemUpdates;

	public void ForceHoldingItemUpdate() => holdingItemUpdates++;

	/// <summary>The shift key with a slot key picks the slot this far on (a second row of the toolbelt).</summary>
	public int SHIFT_KEY_SLOT_OFFSET = 10;
	public int focusedItemIdx;
	public bool holsterDelayActive;
	public bool unholsterDelayActive;
	/// <summary>Every item action run from the toolbelt, in order: (action index, released).</summary>
	public readonly List<(int actionIdx, bool released)> Executed = new List<(int, bool)>();
	readonly Dictionary<int, ItemInventoryData> slotData = new Dictionary<int, ItemInventoryData>();

	/// <summary>The slots a player can pick: all but the last, the empty hand's slot.</summary>
	public int PUBLIC_SLOTS => items.Length - 1;
	public int DUMMY_SLOT_IDX => items.Length - 1;
	public ItemStack holdingItemStack => items[holdingItemIdx] ?? ItemStack.Empty;
	public int holdingCount => items[holdingItemIdx]?.count ?? 0;

	/// <summary>The held slot's item state: its hit info and its actions' state.</summary>
	public ItemInventoryData holdingItemData
	{
		get
		{
			if (!slotData.TryGetValue(holdingItemIdx, out ItemInventoryData data))
			{
				data = new ItemInventoryData { itemValue = holdingItemItemValue, slotIdx = holdingItemIdx };
				data.actionData.Add(GetItemActionDataInSlot(holdingItemIdx, 0));
				data.actionData.Add(GetItemActionDataInSlot(holdingItemIdx, 1));
				slotData[holdingItemIdx] = data;
			}
			return data;
		}
	}

	public bool CanTakeItem(ItemStack _itemStack) => ItemStack.HasRoomIn(items);

	public int GetFocusedItemIdx() => focusedItemIdx;

	public int SetFocusedItemIdx(int _idx) => focusedItemIdx = _idx;

	public void SetHoldingItemIdx(int _idx)
	{
		holdingItemIdx = _idx;
		focusedItemIdx = _idx;
	}

	public void DecHoldingItem(int _count)
	{
		ItemStack stack = items[holdingItemIdx];
		if (stack != null)
		{
			stack.count -= _count;
			if (stack.count <= 0)
			{
				items[holdingItemIdx] = ItemStack.Empty.Clone();
			}
		}
	}

	public bool IsHoldingGun() => holdingItem.IsGun();

	public bool IsHoldingDynamicMelee() => holdingItem.Actions[0] is ItemActionDynamicMelee;

	public ItemAction GetHoldingGun() => IsHoldingGun() ? holdingItem.Actions[0] : null;

	public ItemAction GetHoldingPrimary() => holdingItem.Actions[0];

	public ItemAction GetHoldingSecondary() => holdingItem.Actions[1];

	public ItemClass GetHoldingBlock() => holdingItem.IsBlock() ? holdingItem : null;

	public bool IsHoldingItemActionRunning() => holdingItemData.actionData.Exists(data => data.running);

	public bool IsHolsterDelayActive() => holsterDelayActive;

	public bool IsUnholsterDelayActive() => unholsterDelayActive;

	/// <summary>What using the held item on nothing does (e.g. drink from water); null when nothing.</summary>
	public string CanInteract() => null;

	public void Interact()
	{
	}

	/// <summary>Runs the held item's action (0 primary, 1 secondary) as pressed or released.</summary>
	public void Execute(int _actionIdx, bool bReleased, PlayerActionsLocal _playerActions = null) => Executed.Add((_actionIdx, bReleased));
}
