// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A text a player wrote.</summary>
public class AuthoredText
{
	public string Text = "";

	public void Update(string _text, PlatformUserIdentifierAbs _author)
	{
		Text = _text;
	}
}
