// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using Platform;

/// <summary>A player's standing on the platform: whether they are blocked, for each kind of block.</summary>
public class PlatformUserData
{
	public readonly Dictionary<EBlockType, PlatformUserBlockedData> Blocked = new Dictionary<EBlockType, PlatformUserBlockedData>();

	public PlatformUserData()
	{
		foreach (EBlockType blockType in EnumUtils.Values<EBlockType>())
		{
			Blocked[blockType] = new PlatformUserBlockedData();
		}
	}
}

public class PlatformUserBlockedData
{
	public EUserBlockState State;
}
