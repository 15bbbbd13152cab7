// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class EntityPlayerLocal : EntityPlayer
{
	/// <summary>Whether the camera is under water, and whether the player is still spawning in.</summary>
	public bool IsUnderwaterCamera;
	public bool bPlayingSpawnIn;
	public WaypointCollection Waypoints = new WaypointCollection();

	public LocalPlayerUI PlayerUI => LocalPlayerUI.GetUIForPlayer(this);

	public Vector3 GetDropPosition() => position;

	/// <summary>Shows the stack in the HUD's list of collected items.</summary>
	public void AddUIHarvestingItem(ItemStack _is, bool _bAddOnlyIfNotExisting = false) => PlayerUI.xui.CollectedItemList.AddItemStack(_is);

	public bool bIntroAnimActive;
	public bool isControllable = true;
	public bool cameraEnabled = true;
	public bool JetpackWearing;
	public bool ParachuteWearing;
	/// <summary>The positions the player can be brought back to when stuck.</summary>
	public readonly System.Collections.Generic.List<Vector3i> recoveryPositions = new System.Collections.Generic.List<Vector3i>();

	public void ResetLastTickPos(Vector3 _pos)
	{
	}

	public void SetControllable(bool _b) => isControllable = _b;

	public void EnableCamera(bool _b) => cameraEnabled = _b;

	public void TryAddRecoveryPosition(Vector3i _pos)
	{
		if (!recoveryPositions.Contains(_pos))
		{
			recoveryPositions.Add(_pos);
		}
	}

	public virtual void BeforePlayerRespawn(RespawnType _type)
	{
	}

	public virtual void AfterPlayerRespawn(RespawnType _type)
	{
	}

	/// <summary>Placed where the player last spawned, or where it is.</summary>
	public void Respawn(RespawnType _reason)
	{
		if (!lastSpawnPosition.IsUndef())
		{
			SetPosition(lastSpawnPosition.position);
		}
		Spawned = true;
	}

	/// <summary>Alive again, at full health.</summary>
	public void SetAlive()
	{
		bDead = false;
		Health = 100;
	}

	public void ReassignEquipmentTransforms()
	{
	}

	public MovementInput movementInput = new MovementInput();
	/// <summary>What the player looks at, from the move controller's rays this frame.</summary>
	public WorldRayHitInfo HitInfo = new WorldRayHitInfo();
	/// <summary>The camera: where the player looks from and which way (its forward).</summary>
	public Transform cameraTransform = new Transform();
	public Camera playerCamera = new Camera();
	public bool AimingGun;
	public bool bFirstPersonView = true;
	public float Stamina = 100f;
	public float DropTimeDelay;
	public float GodModeSpeedModifier = 1f;
	public ThreatLevel ThreatLevel;

	/// <summary>The ray the player looks along, from the camera, in world space.</summary>
	public Ray GetLookRay() => new Ray(cameraTransform.position + Origin.position, cameraTransform.forward);

	public bool IsMoveStateStill() => movementInput.moveForward == 0f && movementInput.moveStrafe == 0f;

	public bool IsSwimming() => isSwimming;

	/// <summary>Moves the body as movementInput asks: physics, which the stand-in does not run.</summary>
	public void MoveByInput()
	{
	}

	public void SwitchFirstPersonViewFromInput() => bFirstPersonView = !bFirstPersonView;

	/// <summary>Gets off what the player rides.</summary>
	public void SendDetach() => AttachedToEntity = null;

	/// <summary>The POI the player is in, when the host has noted it.</summary>
	public PrefabInstance prefab;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override void OnUpdateLive()
	{
		base.OnUpdateLive();
	}
}
