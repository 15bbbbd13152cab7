// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

public class GameRandom
{
	Random random;

	public GameRandom(int _seed = 0)
	{
		random = new Random(_seed);
	}

	public void SetSeed(int _seed)
	{
		random = new Random(_seed);
	}

	public int RandomRange(int _maxExclusive) => random.Next(_maxExclusive);
	public int RandomRange(int _min, int _maxExclusive) => random.Next(_min, _maxExclusive);
	public float RandomRange(float _min, float _max) => _min + (float)random.NextDouble() * (_max - _min);
	public float RandomFloat => (float)random.NextDouble();
}
