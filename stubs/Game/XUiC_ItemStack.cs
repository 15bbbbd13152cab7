// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One item slot of a grid; a locked slot takes no items.</summary>
public class XUiC_ItemStack : XUiController
{
	public bool StackLock;

	public void LockStack() => StackLock = true;

	public void UnlockStack() => StackLock = false;
}
