// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What every tile entity (and each of its features) is: something at a block position.</summary>
public interface ITileEntity
{
	Vector3i ToWorldPos();
}
