/// <summary>
/// Bundles the settings of one aura. These are the progression, mod, class and weapon perk names it
/// ties to, the buffs it sets on targets and players or uses as a cooldown, and the chances that
/// drive it. It has no logic; callers fill it through the full constructor or field by field.
/// </summary>
public class auraData
{
    public string progressionName;
    public string modName;
    public string allyAura;
    public string className;
    public string targetBuff;
    public float chancePerLevel;
    public float baseChancePerLevel;
    public string playerBuff;
    public string targetPlayerBuff;
    public bool useTargetBuffLevels;
    public bool overrideChance;
    public string cooldownBuff;
    public float meleeChance;
    public string weaponPerkName;

    public auraData()
    {

    }

    /// <summary>
    /// Copies each argument into the field of the same name; after the parameterless constructor,
    /// every string stays null, every float zero and both flags false.
    /// </summary>
    public auraData(
        string progressionName,
        string modName,
        string allyAura,
        string className,
        string targetBuff,
        float chancePerLevel,
        float baseChancePerLevel,
        string playerBuff,
        string targetPlayerBuff,
        bool useTargetBuffLevels,
        bool overrideChance,
        string cooldownBuff,
        float meleeChance,
        string weaponPerkName)
    {
        this.progressionName = progressionName;
        this.modName = modName;
        this.allyAura = allyAura;
        this.className = className;
        this.targetBuff = targetBuff;
        this.chancePerLevel = chancePerLevel;
        this.baseChancePerLevel = baseChancePerLevel;
        this.playerBuff = playerBuff;
        this.targetPlayerBuff = targetPlayerBuff;
        this.useTargetBuffLevels = useTargetBuffLevels;
        this.overrideChance = overrideChance;
        this.cooldownBuff = cooldownBuff;
        this.meleeChance = meleeChance;
        this.weaponPerkName = weaponPerkName;
    }
}
