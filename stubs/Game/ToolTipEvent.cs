// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

/// <summary>Something to run when a tip closes.</summary>
public class ToolTipEvent
{
	public event Action Event;

	public void HandleEvent() => Event?.Invoke();
}
