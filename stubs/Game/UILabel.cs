// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>An engine-drawn text label.</summary>
public class UILabel : MonoBehaviour
{
	public string text = "";
}
