// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One item the trader sells, with the icon of its item type.</summary>
public class XUiC_TraderItemEntry : XUiController
{
	public ItemStack item;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		return ItemStack.GetTypeIconBinding(item, ref value, bindingName);
	}
}
