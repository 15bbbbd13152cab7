// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A window the window manager opens and closes by its id.</summary>
public class GUIWindow
{
	public string Id;

	public virtual void OnOpen()
	{
	}

	public virtual void OnClose()
	{
	}
}
