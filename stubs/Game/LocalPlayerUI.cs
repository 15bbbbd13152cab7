// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The UI of one local player: its XUi, where the open dialog lives, and its window managers.</summary>
public class LocalPlayerUI
{
	static readonly Dictionary<EntityPlayerLocal, LocalPlayerUI> uis = new Dictionary<EntityPlayerLocal, LocalPlayerUI>();

	public EntityPlayerLocal entityPlayer;
	public XUi xui;
	public GUIWindowManager windowManager = new GUIWindowManager();
	public NGUIWindowManager nguiWindowManager = new NGUIWindowManager();

	public LocalPlayerUI(EntityPlayerLocal _player)
	{
		entityPlayer = _player;
		xui = new XUi { playerUI = this };
	}

	public static LocalPlayerUI GetUIForPlayer(EntityPlayerLocal _player)
	{
		if (_player == null)
		{
			return null;
		}
		if (!uis.TryGetValue(_player, out LocalPlayerUI ui))
		{
			ui = new LocalPlayerUI(_player);
			uis[_player] = ui;
		}
		return ui;
	}

	/// <summary>The UI of the world's primary (local) player.</summary>
	public static LocalPlayerUI primaryUI => GetUIForPlayer(GameManager.Instance?.World?.GetPrimaryPlayer());
}
