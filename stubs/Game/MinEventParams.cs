// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

/// <summary>What a fired event hands its buff actions: the entity it fired on and the other one, where, and the buff.</summary>
public class MinEventParams
{
	public EntityAlive Self;
	public EntityAlive Other;
	public Vector3 Position;
	public BuffValue Buff;
	public bool IsLocal;
}
