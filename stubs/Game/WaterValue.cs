// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The water at a block position.</summary>
public struct WaterValue
{
	public int mass;

	public WaterValue(int _mass)
	{
		mass = _mass;
	}

	public bool HasMass() => mass > 0;
}
