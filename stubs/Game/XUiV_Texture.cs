// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>A view that shows a texture.</summary>
public class XUiV_Texture : XUiView
{
	public Texture2D Texture;
}
