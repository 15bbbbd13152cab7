// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>On a collider: whether the player may interact with what it belongs to.</summary>
public class EntityCollisionRules : MonoBehaviour
{
	public bool IsInteractable = true;
}
