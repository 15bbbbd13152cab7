/// <summary>
/// Decides from the customRestrictHires setting whether the player may hire another follower.
/// "none" allows hiring, and "nofollowers" returns false before the "not" inversion is applied. Any
/// other setting caps hires by the perkCharismaticNature level. The cap counts this player's hires
/// that still exist in the world and carry the survivor tag but not the trader tag. Perk level 1
/// allows hiring with 0 such hires, 2 with at most 1, 3 with at most 2, and 4 with at most 3. For
/// example, level 3 with 2 survivors passes, but with 3 it fails. A Value of "not" inverts the
/// result.
/// </summary>
public class DialogRequirementRestrictHiresSDX : BaseDialogRequirement
{
    public override bool CheckRequirement(EntityPlayer player, EntityNPC talkingTo)
    {
        bool canHire = true;
        string level = RebirthVariables.customRestrictHires;
        switch (level)
        {
            case "none":
                canHire = true;
                break;
            case "nofollowers":
                return false;

            default:

                float calcLevel = 0f;
                var progLevel = player.Progression.GetProgressionValue("perkCharismaticNature");
                if (progLevel != null)
                {
                    calcLevel = RebirthUtilities.GetCalculatedLevel(player, progLevel);
                }

                float perkLevel = RebirthUtilities.GetPerkLevel(player, "perkCharismaticNature");
                int survivorTags = 0;
                foreach (RebirthManager.hireInfo hire in RebirthManager.playerHires)
                {
                    if (hire.playerID == player.entityId)
                    {
                        Entity ent = GameManager.Instance.World.GetEntity(hire.hireID);
                        if (ent)
                        {
                            if (ent.HasAnyTags(FastTags<TagGroup.Global>.Parse("survivor")) && !ent.HasAnyTags(FastTags<TagGroup.Global>.Parse("trader")))
                            {
                                survivorTags += 1;
                            }
                        }
                    }
                }

                if (survivorTags == 0 && perkLevel >= 1)
                {
                    canHire = true;
                }
                else if (survivorTags <= 1 && perkLevel >= 2)
                {
                    canHire = true;
                }
                else if (survivorTags <= 2 && perkLevel >= 3)
                {
                    canHire = true;
                }
                else if (survivorTags <= 3 && perkLevel == 4)
                {
                    canHire = true;
                }
                else
                {
                    canHire = false;
                }
                break;
        }

        if (Value.EqualsCaseInsensitive("not"))
        {
            return !canHire;
        }
        return canHire;
    }
}
