public class classReward
{
    /// <summary>
    /// Stays null from the parameterless constructor; the counts then keep 1, 1 and 0.
    /// </summary>
    public string itemName;
    public int numItems = 1;
    public int numQuality = 1;
    public int numLocation = 0;

    public classReward()
    {
    }

    public classReward(string itemName, int numItems = 1, int numQuality = 1, int numLocation = 0)
    {
        this.itemName = itemName;
        this.numItems = numItems;
        this.numQuality = numQuality;
        this.numLocation = numLocation;
    }
}

public class classMeta
{
    /// <summary>
    /// False unless set, since the parameterless constructor assigns nothing.
    /// </summary>
    public bool isActive;

    public classMeta()
    {

    }

    public classMeta(bool isActive)
    {
        this.isActive = isActive;
    }
}

/// <summary>
/// A perk a class raises, with the class level at which each perk level unlocks.
/// </summary>
public class classPerk
{
    public string perk;
    public System.Collections.Generic.List<perkLevels> levels = new System.Collections.Generic.List<perkLevels>();

    public classPerk(string perk, System.Collections.Generic.List<perkLevels> levels)
    {
        this.perk = perk;
        this.levels = levels;
    }
}

/// <summary>
/// The rewards given when a class reaches classLevel.
/// </summary>
public class classRewards
{
    public int classLevel;
    public System.Collections.Generic.List<classReward> rewards = new System.Collections.Generic.List<classReward>();
}
