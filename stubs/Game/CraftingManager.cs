// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The recipes of recipes.xml.</summary>
public static class CraftingManager
{
	public static readonly List<Recipe> recipes = new List<Recipe>();

	/// <summary>The first recipe that makes the item of that name; null for none.</summary>
	public static Recipe GetRecipe(string _itemName) => recipes.Find(recipe => recipe.GetName() == _itemName);
}
