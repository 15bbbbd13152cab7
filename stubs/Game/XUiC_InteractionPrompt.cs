// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The prompt in the middle of the HUD (what activating the thing looked at does); one text per player UI.</summary>
public class XUiC_InteractionPrompt : XUiController
{
	public static readonly Dictionary<LocalPlayerUI, string> texts = new Dictionary<LocalPlayerUI, string>();

	public static void SetText(LocalPlayerUI _playerUi, string _text) => texts[_playerUi] = _text;

	public static string GetText(LocalPlayerUI _playerUi) => texts.TryGetValue(_playerUi, out string text) ? text : null;
}
