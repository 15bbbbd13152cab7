/// <summary>
/// Plain data holders for crafting progress. A categoryCrafting pairs a perk name with
/// craftingLevels entries, each of which ties a category progress value to a crafting level.
/// craftingIncrements holds a floor, a ceiling and an increment. None of these types computes
/// anything.
/// </summary>
public class craftingLevels
{
    public float categoryLevel = 0;
    public int craftingLevel = 1;

    public craftingLevels()
    {
    }

    /// <summary>
    /// A call with no arguments binds to the parameterless constructor instead; both paths leave
    /// categoryLevel at 0 and craftingLevel at 1.
    /// </summary>
    public craftingLevels(float categoryLevel = 0, int craftingLevel = 1)
    {
        this.categoryLevel = categoryLevel;
        this.craftingLevel = craftingLevel;
    }
}

public class craftingIncrements
{
    public float floor = 0;
    public float ceiling = 0;
    public float increment = 0;

    public craftingIncrements()
    {
    }

    public craftingIncrements(float floor = 0, float ceiling = 0, float increment = 0)
    {
        this.floor = floor;
        this.ceiling = ceiling;
        this.increment = increment;
    }
}

/// <summary>
/// A crafting perk raised by a category's progress, with the progress each crafting level needs.
/// </summary>
public class categoryCrafting
{
    public string craftingPerk;
    public System.Collections.Generic.List<craftingLevels> levels = new System.Collections.Generic.List<craftingLevels>();

    public categoryCrafting(string craftingPerk, System.Collections.Generic.List<craftingLevels> levels)
    {
        this.craftingPerk = craftingPerk;
        // Keeps the caller's list reference, replacing the empty list from the field initializer,
        // so later edits to that list show here.
        this.levels = levels;
    }
}
