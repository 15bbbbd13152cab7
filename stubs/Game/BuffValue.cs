// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One active buff on an entity; its class is looked up by name in BuffManager (none: the buff is invalid).</summary>
public class BuffValue
{
	public string BuffName;
	public int InstigatorId;
	public float DurationInSeconds;
	public float BuffDuration;
	public bool Started;
	public bool Update;
	public bool Finished;
	public bool Remove;
	public bool Paused;

	public BuffValue()
	{
	}

	public BuffValue(string _name, int _instigatorId = -1, float _duration = -1f)
	{
		BuffName = _name;
		InstigatorId = _instigatorId;
		BuffDuration = _duration;
	}

	public BuffClass BuffClass => BuffManager.GetBuff(BuffName);
	public bool Invalid => BuffClass == null;
}

public enum EBuffAddResult
{
	Added,
	Refreshed,
	BuffClassNotFound
}
