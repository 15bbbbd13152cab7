// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>Put on a collider's object so a hit on it finds its entity.</summary>
public class RootTransformRefEntity : MonoBehaviour
{
}
