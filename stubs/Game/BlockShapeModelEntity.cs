// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A block shown as a model (a prop, not a cube).</summary>
public class BlockShapeModelEntity : BlockShape
{
}
