// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public delegate void OnCompanionGroupChanged();

/// <summary>A player's companions (party members, hires).</summary>
public class CompanionGroup
{
	public List<EntityAlive> MemberList = new List<EntityAlive>();
	public OnCompanionGroupChanged OnGroupChanged;

	public int Count => MemberList.Count;

	public EntityAlive this[int _index] => MemberList[_index];

	public void Add(EntityAlive entity)
	{
		MemberList.Add(entity);
		OnGroupChanged?.Invoke();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Remove(EntityAlive entity)
	{
		if (MemberList.Remove(entity))
		{
			OnGroupChanged?.Invoke();
		}
	}
}
