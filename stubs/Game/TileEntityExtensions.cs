// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public static class TileEntityExtensions
{
	/// <summary>The tile entity as the feature T, when it is one (null otherwise).</summary>
	public static T GetSelfOrFeature<T>(this ITileEntity _te) where T : class => _te as T;
}
