// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The material a block is made of.</summary>
public class MaterialBlock
{
	public int FertileLevel;
	/// <summary>The kind of surface (wood, metal, stone ...) hits on it sound and splinter as.</summary>
	public string SurfaceCategory = "";
}
