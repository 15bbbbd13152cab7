// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A prefab's data (its properties, tags, size), read from its file.</summary>
public class PrefabData
{
	public string Name;
	public PathAbstractions.AbstractedLocation location;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static PrefabData LoadPrefabData(PathAbstractions.AbstractedLocation _location)
	{
		return new PrefabData { Name = _location.Name, location = _location };
	}
}
