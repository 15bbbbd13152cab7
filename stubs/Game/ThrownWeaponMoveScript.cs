// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>A thrown weapon (a spear) in flight, or stuck where it hit.</summary>
public class ThrownWeaponMoveScript : MonoBehaviour
{
	public ItemValue itemValueWeapon;
	public ItemClass itemWeapon;
	public int ProjectileID;
}
