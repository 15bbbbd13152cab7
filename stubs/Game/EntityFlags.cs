// Stand-in for the host game's API, written from the mod's calls, not the game's code.

[System.Flags]
public enum EntityFlags : uint
{
}
