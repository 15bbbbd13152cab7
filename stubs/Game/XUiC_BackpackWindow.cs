// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>
/// The player's backpack window: its bindings ({numRows}, {currencyamount}, what the buttons show,
/// which the mod's prefix answers whole) and where a quick move sends an item from it (the open container).
/// </summary>
public class XUiC_BackpackWindow : XUiController
{
	public CachedStringFormatter<int> currencyFormatter = new CachedStringFormatter<int>(_amount => _amount.ToString());
	/// <summary>The player is choosing slots to lock.</summary>
	public bool UserLockMode;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName) => base.GetBindingValue(ref value, bindingName);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool TryGetMoveDestinationInventory(out IInventory _dstInventory)
	{
		_dstInventory = xui.lootContainer;
		return _dstInventory != null;
	}
}
