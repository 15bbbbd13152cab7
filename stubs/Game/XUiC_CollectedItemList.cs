// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>The HUD list of what was just collected (or used) or learned.</summary>
public class XUiC_CollectedItemList : XUiController
{
	/// <summary>The crafting skills announced, in order.</summary>
	public readonly List<ProgressionValue> CraftingSkillNotifications = new List<ProgressionValue>();
	public readonly List<ItemStack> items = new List<ItemStack>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Update(float _dt)
	{
		base.Update(_dt);
	}

	public void AddCraftingSkillNotification(ProgressionValue _progressionValue, bool _isReset = false)
	{
		CraftingSkillNotifications.Add(_progressionValue);
	}

	public void AddItemStack(ItemStack _stack) => items.Add(_stack);

	/// <summary>Takes the stack's count of its item off the list.</summary>
	public void RemoveItemStack(ItemStack _stack)
	{
		ItemStack shown = items.Find(s => s.itemValue.type == _stack.itemValue.type);
		if (shown != null && (shown.count -= _stack.count) <= 0)
		{
			items.Remove(shown);
		}
	}
}
