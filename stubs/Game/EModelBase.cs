// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>An entity's model: its bones and visibility.</summary>
public class EModelBase : MonoBehaviour
{
	/// <summary>The pelvis bone of a two-legged model, in scene space.</summary>
	public Transform bipedPelvisTransform;

	public bool IsRagdollActive;
	public Transform headTransform;

	public Transform GetHeadTransform() => headTransform;
}
