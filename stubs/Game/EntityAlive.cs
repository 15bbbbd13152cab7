// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public class EntityAlive : Entity
{
	public EntityBuffs Buffs;
	public Progression Progression;

	public EntityAlive()
	{
		Buffs = new EntityBuffs(this);
		Progression = new Progression(this);
	}
}
