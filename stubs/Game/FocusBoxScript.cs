// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The box drawn around the block the player looks at; it remembers where it was last put.</summary>
public class FocusBoxScript
{
	public Vector3i position;

	public void Update(bool _bEditMode, World _world, WorldRayHitInfo _hitInfo, Vector3i _focusBoxPosition, EntityPlayerLocal _player, PersistentPlayerData _ppLocal, bool _bAlternativeMode)
	{
		position = _focusBoxPosition;
	}
}
