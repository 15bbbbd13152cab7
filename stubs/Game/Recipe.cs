// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A crafting recipe: the item type it makes.</summary>
public class Recipe
{
	public int itemValueType;
	/// <summary>How many items one craft makes.</summary>
	public int count = 1;

	public string GetName() => ItemClass.list[itemValueType].Name;

	public ItemClass GetOutputItemClass() => ItemClass.list[itemValueType];
}
