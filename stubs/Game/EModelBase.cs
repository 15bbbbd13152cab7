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
	public AvatarController avatarController = new AvatarController();
	public bool visible = true;
	public bool hasRagdoll;
	/// <summary>Set once the model fell as a ragdoll.</summary>
	public bool ragdolled;
	/// <summary>What the right hand holds.</summary>
	public Transform rightHandItem;

	/// <summary>Where the head looks; null: straight ahead.</summary>
	public Vector3? lookAt;

	public void ClearLookAt() => lookAt = null;

	public void SetVisible(bool _bVisible, bool _isKeepColliders = false)
	{
		visible = _bVisible;
	}

	public bool HasRagdoll() => hasRagdoll;

	public void DoRagdoll(DamageResponse _dr, float _stunTime = 999999f)
	{
		ragdolled = true;
	}

	public void SetInRightHand(Transform _transform)
	{
		rightHandItem = _transform;
	}

	/// <summary>The root of the model's own transforms (the body the player sees).</summary>
	public Transform modelTransform;

	public Transform GetModelTransform() => modelTransform;
}
