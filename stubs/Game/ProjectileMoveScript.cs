// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>An arrow or bolt in flight, or stuck where it hit.</summary>
public class ProjectileMoveScript : MonoBehaviour
{
	public ItemValue itemValueProjectile;
	public ItemClass itemProjectile;
	public int ProjectileID;
}
