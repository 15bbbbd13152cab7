// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public static class NetPackageManager
{
	public static T GetPackage<T>() where T : NetPackage, new() => new T();
}
