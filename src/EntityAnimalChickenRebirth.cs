/// <summary>
/// Chicken that keeps the position of its home.
/// </summary>
public class EntityAnimalChickenRebirth : EntityAnimal
{
    public Vector3i homePos = Vector3i.zero;

    /// <summary>
    /// The tile entity the chicken answers for when the world looks one up by its entity id
    /// (World.GetTileEntity), so a living chicken can be captured like a block.
    /// </summary>
    public TileEntity tileEntityAnimalChickenRebirth = new TileEntity(null);
}
