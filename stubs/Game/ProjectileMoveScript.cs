// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// An arrow or bolt in flight, or stuck where it hit. Each frame it moves on (to idealPosition,
/// or its transform once there) and checks the stretch since previousPosition for a hit.
/// </summary>
public class ProjectileMoveScript : MonoBehaviour
{
	public static GameManager gameManager;

	public ItemValue itemValueProjectile;
	public ItemClass itemProjectile;
	public int ProjectileID = -1;
	public State state = State.flying;
	public Entity firingEntity;
	public int ProjectileOwnerID = -1;
	public ItemValue itemValueLauncher;
	public ItemActionAttack itemActionProjectile;
	public ItemActionData actionData = new ItemActionData();
	public Vector3 previousPosition;
	public Vector3 idealPosition;
	public bool bOnIdealPos;
	/// <summary>The hit mask for the ray (0: the default) and the projectile's radius.</summary>
	public int hmOverride;
	public float radius;
	public WaterSplashParticles waterCollisionParticles = new WaterSplashParticles();
	public List<string> buffActions = new List<string>();

	public List<string> getBuffActions() => buffActions;

	public void SetState(State _state) => state = _state;

	/// <summary>A flying projectile that hit a block or entity since its last position stops: it is hit.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void checkCollision()
	{
		Vector3 position = bOnIdealPos ? transform.position + Origin.position : idealPosition;
		Vector3 step = position - previousPosition;
		if (state == State.flying && gameManager?.World != null && Voxel.Raycast(gameManager.World, new Ray(previousPosition, step.normalized), step.magnitude, 0, 0, radius))
		{
			SetState(State.hit);
		}
		previousPosition = position;
	}

	public enum State
	{
		flying,
		stuck,
		hit
	}
}
