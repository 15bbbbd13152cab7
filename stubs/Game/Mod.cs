// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A loaded mod, as the host hands it to InitMod.</summary>
public class Mod
{
	public string Name;
	public string Path;
	public System.Version Version;

	public Mod(string _name = "", string _path = "")
	{
		Name = _name;
		Path = _path;
	}
}
