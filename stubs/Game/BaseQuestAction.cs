// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>
/// A quest action, as quests.xml gives it (an action element of a quest): the quest loader hands
/// its attributes (id, value, phase) to ParseProperties; each quest a player takes gets a Clone,
/// which runs PerformAction when the quest reaches its phase.
/// </summary>
public abstract class BaseQuestAction
{
	public string ID;
	public string Value;
	public int Phase;

	public virtual void SetupAction()
	{
	}

	public virtual void PerformAction(Quest ownerQuest)
	{
	}

	public abstract BaseQuestAction Clone();

	public void CopyValues(BaseQuestAction action)
	{
		action.ID = ID;
		action.Value = Value;
		action.Phase = Phase;
	}

	public virtual void ParseProperties(DynamicProperties properties)
	{
		properties.ParseString("id", ref ID);
		properties.ParseString("value", ref Value);
		properties.ParseInt("phase", ref Phase);
	}
}
