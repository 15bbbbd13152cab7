// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The game's play statistics, sent to its makers; the stand-in keeps none.</summary>
public static class GameSparksCollector
{
	public enum GSDataKey
	{
		ItemsCrafted
	}

	public enum GSDataCollection
	{
		SessionUpdates
	}

	public static void IncrementCounter(GSDataKey _key, string _subKey, int _value, bool _isGamePlay = true, GSDataCollection _collection = GSDataCollection.SessionUpdates)
	{
	}
}
