// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The details of the item picked in an inventory: its type icon and description.</summary>
public class XUiC_ItemInfoWindow : XUiController
{
	public ItemStack itemStack = new ItemStack();
	public ItemClass itemClass;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		if (bindingName == "itemdescription")
		{
			value = itemClass == null ? "" : Localization.Get(itemClass.DescriptionKey);
			return true;
		}
		return ItemStack.GetTypeIconBinding(itemStack, ref value, bindingName);
	}
}
