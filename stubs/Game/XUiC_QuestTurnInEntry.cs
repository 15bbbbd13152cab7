// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One reward item offered when a quest is turned in, with its durability and item type icon.</summary>
public class XUiC_QuestTurnInEntry : XUiController
{
	public ItemStack Item;
	public BaseReward Reward;
	public bool Chosen;

	/// <summary>Shows the reward in this entry (an item reward shows its item); null empties it.</summary>
	public void SetBaseReward(BaseReward _reward)
	{
		Reward = _reward;
		Item = (_reward as RewardLootItem)?.Item;
		Chosen = false;
		IsDirty = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		if (bindingName == "durabilityvalue")
		{
			value = Item != null && Item.itemValue.HasQuality ? Item.itemValue.Quality.ToString() : "";
			return true;
		}
		return ItemStack.GetTypeIconBinding(Item, ref value, bindingName);
	}
}
