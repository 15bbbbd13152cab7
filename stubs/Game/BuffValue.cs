// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One active buff on an entity.</summary>
public class BuffValue
{
	public string BuffName;
	public int InstigatorId;
	public float DurationInSeconds;
	public float BuffDuration;

	public BuffValue(string _name, int _instigatorId = -1, float _duration = -1f)
	{
		BuffName = _name;
		InstigatorId = _instigatorId;
		BuffDuration = _duration;
	}
}

public enum EBuffAddResult
{
	Added,
	Refreshed,
	BuffClassNotFound
}
