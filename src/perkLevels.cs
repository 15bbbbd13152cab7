/// <summary>
/// Pairs a class level with a perk level; both fields stay zero unless set.
/// </summary>
public class perkLevels
{
    public int classLevel;
    public int perkLevel;

    public perkLevels()
    {
    }

    public perkLevels(int classLevel = 0, int perkLevel = 0)
    {
        this.classLevel = classLevel;
        this.perkLevel = perkLevel;
    }
}
