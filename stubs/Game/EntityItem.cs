// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An item stack lying in the world, and who may pick it up (OwnerId, -1: anyone).</summary>
public class EntityItem : Entity
{
	public ItemStack itemStack;
	public int OwnerId = -1;
	public float lifetime;
}
