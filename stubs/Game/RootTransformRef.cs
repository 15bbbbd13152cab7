// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>On a child object: the root of the model it belongs to.</summary>
public class RootTransformRef : MonoBehaviour
{
	public Transform RootTransform;
}
