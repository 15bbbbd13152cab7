// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The trigger part of a block that sets off the blocks listening to it.</summary>
public class BlockTrigger
{
}
