// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>An entity's model: its bones; showing, posing and ragdolling it only draw.</summary>
public class EModelBase : MonoBehaviour
{
	/// <summary>The pelvis bone of a two-legged model, in scene space.</summary>
	public Transform bipedPelvisTransform;

	public bool IsRagdollActive;
	public Transform headTransform;

	public Transform GetHeadTransform() => headTransform;
	public AvatarController avatarController = new AvatarController();
	public bool hasRagdoll;
	/// <summary>What the right hand holds.</summary>
	public Transform rightHandItem;

	public void ClearLookAt()
	{
	}

	public void SetVisible(bool _bVisible, bool _isKeepColliders = false)
	{
	}

	public bool HasRagdoll() => hasRagdoll;

	public void DoRagdoll(DamageResponse _dr, float _stunTime = 999999f)
	{
	}

	public void SetInRightHand(Transform _transform)
	{
		rightHandItem = _transform;
	}

	/// <summary>The root of the model's own transforms (the body the player sees).</summary>
	public Transform modelTransform;

	public Transform GetModelTransform() => modelTransform;
}
