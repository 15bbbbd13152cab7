// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What the AI director follows of one player.</summary>
public class AIDirectorPlayerState
{
	public EntityPlayer Player;

	public AIDirectorPlayerState(EntityPlayer _player)
	{
		Player = _player;
	}

	public bool Dead => Player.IsDead();
}
