// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>
/// One slot of the crafting queue a player sees: the recipe, how many are still to make, the item
/// being made (or, for a repair, the item being repaired and by how much) and the time left, with
/// its icons and counters.
/// </summary>
public class XUiC_RecipeStack : XUiController
{
	public Recipe recipe;
	public ItemValue originalItem = ItemValue.None;
	public ItemValue outputItemValue;
	public int outputQuality;
	public int startingEntityId = -1;
	public int amountToRepair;
	public bool playSound = true;
	public int recipeCount;
	public bool isCrafting;
	public float craftingTimeLeft;
	public float oneItemCraftTime;
	public float totalCraftTimeLeft;
	public bool isInventoryFull;
	public bool isOver;
	public XUiController lockIcon;
	public XUiController overlay;
	public XUiController itemIcon;
	public XUiController timer;
	public XUiController count;
	public XUiController cancel;
	public XUiController background;

	/// <summary>Hands one finished item to the player's inventory; false, with isInventoryFull, when it does not fit.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool outputStack()
	{
		isInventoryFull = !xui.PlayerInventory.AddItem(new ItemStack(outputItemValue ?? new ItemValue(recipe.itemValueType), recipe.count));
		return !isInventoryFull;
	}
}
