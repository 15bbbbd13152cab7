/// <summary>
/// Chicken that keeps the position of its home. A player with bare hands catches it from up close.
/// </summary>
public class EntityAnimalChickenRebirth : EntityAnimal
{
    public Vector3i homePos = Vector3i.zero;

    /// <summary>
    /// The tile entity the chicken answers for when the world looks one up by its entity id
    /// (World.GetTileEntity), so a living chicken can be captured like a block.
    /// </summary>
    public TileEntity tileEntityAnimalChickenRebirth = new TileEntity(null);

    /// <summary>How near a player must stand to catch the chicken.</summary>
    public float flCaptureDistance = 2f;

    /// <summary>A live chicken offers one command: catch it.</summary>
    public override EntityActivationCommand[] GetActivationCommands(Vector3i _tePos, EntityAlive _entityFocusing)
    {
        if (IsDead())
        {
            return new EntityActivationCommand[0];
        }
        return new[] { new EntityActivationCommand("capture", "hand", true) };
    }
}
