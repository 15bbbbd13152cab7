/// <summary>
/// Chicken that keeps the position of its home.
/// </summary>
public class EntityAnimalChickenRebirth : EntityAnimal
{
    public Vector3i homePos = Vector3i.zero;
}
