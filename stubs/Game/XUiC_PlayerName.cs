// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A player's name in a list, with their platform's icon when players of several platforms are listed.</summary>
public class XUiC_PlayerName : XUiController
{
	public PlayerData playerData;
	public bool showPlatformIcon;
	public string Name = "";

	public void UpdatePlayerData(PlayerData _playerData, bool _showCrossplayIcon, string _displayName = null)
	{
		playerData = _playerData;
		showPlatformIcon = _showCrossplayIcon;
		Name = _displayName ?? "";
	}

	public void ClearPlayerData() => UpdatePlayerData(null, false, "");
}
