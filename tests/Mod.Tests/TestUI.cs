using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds a player's UI from the mod's XUi layouts (Config/XUi), as the host does when a game
/// starts: a world with the local player in it, the mod among the loaded mods and the version label.
/// </summary>
public static class TestUI
{
	/// <summary>A world with the local player in it, and the player's UI with no layout loaded.</summary>
	public static XUi Start(out EntityPlayerLocal player)
	{
		player = TestWorld.Start().Spawn<EntityPlayerLocal>(171);
		return LocalPlayerUI.GetUIForPlayer(player).xui;
	}

	public static XUi Load(out EntityPlayerLocal player)
	{
		Start(out player);
		if (ModManager.GetMod("zzz_REBIRTH__Utils") == null)
		{
			ModManager.loadedMods.Add(new Mod("zzz_REBIRTH__Utils") { Version = new Version(2, 1) });
		}
		LocalPlayerUI ui = LocalPlayerUI.GetUIForPlayer(player);
		var version = new GameObject("version");
		version.AddComponent<UILabel>();
		ui.nguiWindowManager.windows[EnumNGUIWindow.Version] = version.transform;
		XUiFromXml.Load(ui.xui, Path.Combine(AppContext.BaseDirectory, "Mods", "zzz_REBIRTH__Utils", "Config", "XUi"));
		return ui.xui;
	}

	/// <summary>The controller of the window group's first window.</summary>
	public static XUiController Window(XUi _xui, string _group)
	{
		return ((XUiWindowGroup)_xui.playerUI.windowManager.GetWindow(_group)).Controller.Children[0];
	}

	/// <summary>Runs the action with a generator of its own behind UnityEngine.Random, so other tests' draws stay as they were.</summary>
	public static void OwnRandom(Action _action)
	{
		System.Random shared = UnityEngine.Random.generator;
		UnityEngine.Random.generator = new System.Random(5);
		try
		{
			_action();
		}
		finally
		{
			UnityEngine.Random.generator = shared;
		}
	}

	public static string Text(XUiController _window, string _id) => ((XUiV_Label)_window.GetChildById(_id).ViewComponent).Text;

	/// <summary>The value the controller binds to the name; a name it doesn't bind leaves the value given.</summary>
	public static string Binding(XUiController _controller, string _name, string _value = "")
	{
		_controller.GetBindingValue(ref _value, _name);
		return _value;
	}
}
