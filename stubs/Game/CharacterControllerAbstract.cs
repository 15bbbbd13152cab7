// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The capsule an entity collides with the world by.</summary>
public class CharacterControllerAbstract
{
	public float height = 1.8f;
	public float radius = 0.3f;

	public float GetHeight() => height;

	public float GetRadius() => radius;
}
