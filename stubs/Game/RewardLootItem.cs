// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A quest reward of an item drawn from a loot list at the loot game stage its Value names.</summary>
public class RewardLootItem : BaseReward
{
	public ItemStack Item;
	public int LootGameStage;

	/// <summary>Fills in what the reward windows show of the item.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void SetupReward()
	{
		LootGameStage = System.Convert.ToInt32(Value);
		Description = Item.itemValue.ItemClass.GetLocalizedItemName();
		ValueText = Value;
	}
}
