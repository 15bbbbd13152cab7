// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Put on a collider's object (a child of an entity's model) so a hit on it finds its entity: RootTransform is the entity's root.</summary>
public class RootTransformRefEntity : RootTransformRef
{
}
