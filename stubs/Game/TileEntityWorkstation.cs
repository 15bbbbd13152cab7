// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>
/// A workstation's state: whether it burns and is open, its modules (tool slots) in use, its
/// crafting queue (the last entry is the one being made; a new one comes in at the front) and its
/// output slots.
/// </summary>
public class TileEntityWorkstation : TileEntity
{
	public bool isBurning;
	public bool bUserAccessing;
	public bool[] isModuleUsed = new bool[5];
	public RecipeQueueItem[] queue = { new RecipeQueueItem(), new RecipeQueueItem(), new RecipeQueueItem(), new RecipeQueueItem() };
	public ItemStack[] output = ItemStack.CreateArray(6);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TileEntityWorkstation(Chunk _chunk) : base(_chunk)
	{
	}

	/// <summary>The world's tick of the workstation; crafting goes on in HandleRecipeQueue.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void UpdateTick(World world)
	{
		base.UpdateTick(world);
	}

	public bool IsBurning
	{
		get => isBurning;
		set => isBurning = value;
	}

	/// <summary>Crafts for the time passed: each item made goes to the output; a finished recipe makes way for the next.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void HandleRecipeQueue(float _timePassed)
	{
		RecipeQueueItem current = queue[queue.Length - 1];
		if (bUserAccessing || current.Recipe == null)
		{
			return;
		}
		current.CraftingTimeLeft -= _timePassed;
		while (current.CraftingTimeLeft <= 0f && current.Multiplier > 0 && ItemStack.AddToItemStackArray(output, new ItemStack(new ItemValue(current.Recipe.itemValueType), current.Recipe.count)) != -1)
		{
			current.Multiplier--;
			current.CraftingTimeLeft += current.OneItemCraftTime;
		}
		if (current.Multiplier <= 0)
		{
			cycleRecipeQueue();
		}
	}

	/// <summary>Moves every queued recipe one place toward the end; an empty entry comes in at the front.</summary>
	void cycleRecipeQueue()
	{
		for (int i = queue.Length - 1; i > 0; i--)
		{
			queue[i] = queue[i - 1];
		}
		queue[0] = new RecipeQueueItem();
	}

	bool hasRecipeInQueue()
	{
		foreach (RecipeQueueItem item in queue)
		{
			if (item.Recipe != null && item.Multiplier > 0)
			{
				return true;
			}
		}
		return false;
	}
}
