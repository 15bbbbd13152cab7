// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Aims and fires an auto turret: picks targets in its cone that it should not ignore.</summary>
public class AutoTurretFireController : MonoBehaviour
{
	public TileEntityAutoTurret TileEntity;
	/// <summary>The turret's firing cone; it faces the way the turret shoots.</summary>
	public Transform Cone;
	public EntityAlive currentEntityTarget;

	/// <summary>The dead, and the owner unless the turret targets itself, are ignored.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool shouldIgnoreTarget(Entity _target)
	{
		if (!_target.IsAlive())
		{
			return true;
		}
		PersistentPlayerData data = GameManager.Instance.GetPersistentPlayerList().GetPlayerDataFromEntityID(_target.entityId);
		return data != null && TileEntity.IsOwner(data.PrimaryId) && !TileEntity.TargetSelf;
	}
}
