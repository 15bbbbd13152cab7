/*
 * Extends the map area with seven icon toggles and scenario-dependent layout bindings. Pressing an
 * icon flips its static flag, then writes the new value into hiddenOnCompass on every nav object
 * whose class name matches that icon. Because the flags are static, their state is shared across
 * instances and persists between openings of the map. GetBindingValue supplies fixed layout
 * numbers that switch to other values while RebirthVariables.customScenario is "purge". Bindings
 * are refreshed every frame, so the layout follows the scenario variable without a dirty flag.
 */
using Audio;

public class XUiC_MapAreaRebirth : XUiC_MapArea
{
    /// <summary>
    /// Each flag holds the compass-hidden state for one icon's markers; false, the start value,
    /// leaves them visible.
    /// </summary>
    public static bool purgeIconToggle = false;
    public static bool tier0IconToggle = false;
    public static bool tier1IconToggle = false;
    public static bool tier2IconToggle = false;
    public static bool tier3IconToggle = false;
    public static bool tier4IconToggle = false;
    public static bool tier5IconToggle = false;

    public override void Init()
    {
        base.Init();
        base.GetChildById("purgedIcon").OnPress += this.onPurgedIconPressed;
        base.GetChildById("tier0Icon").OnPress += this.ontier0IconPressed;
        base.GetChildById("tier1Icon").OnPress += this.ontier1IconPressed;
        base.GetChildById("tier2Icon").OnPress += this.ontier2IconPressed;
        base.GetChildById("tier3Icon").OnPress += this.ontier3IconPressed;
        base.GetChildById("tier4Icon").OnPress += this.ontier4IconPressed;
        base.GetChildById("tier5Icon").OnPress += this.ontier5IconPressed;
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // Re-reading bindings on every frame lets the height and position values change as soon as
        // customScenario changes.
        this.RefreshBindings(false);
    }

    /// <summary>
    /// Flips the flag, then copies it onto every nav object present at this moment whose class name
    /// matches exactly. For example, a first press turns false into true and hides every
    /// "purge_waypoint" marker from the compass. Nav objects created later are not touched by this
    /// call.
    /// </summary>
    public void onIconPressed(ref bool iconToggle, string navObjectClassName)
    {
        iconToggle = !iconToggle;

        foreach (NavObject nav in NavObjectManager.Instance.NavObjectList)
        {
            // Entries that are null or have no class are skipped rather than compared.
            if (nav != null && nav.NavObjectClass != null)
            {
                if (nav.NavObjectClass.NavObjectClassName == navObjectClassName)
                {
                    nav.hiddenOnCompass = iconToggle;
                }
            }
        }
    }

    public void onPurgedIconPressed(XUiController _sender, int _mouseButton)
    {
        // The static flag is copied into a local, flipped by onIconPressed, and written back, so
        // the stored state always matches what was applied.
        bool iconToggle = XUiC_MapAreaRebirth.purgeIconToggle;
        onIconPressed(ref iconToggle, "purge_waypoint");
        XUiC_MapAreaRebirth.purgeIconToggle = iconToggle;
    }

    /// <summary>
    /// Each tier handler follows the same pattern: tier N maps to class name
    /// "discovered_waypoint_N", for N from 0 to 5.
    /// </summary>
    public void ontier0IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier0IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_0");
        XUiC_MapAreaRebirth.tier0IconToggle = iconToggle;
    }

    public void ontier1IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier1IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_1");
        XUiC_MapAreaRebirth.tier1IconToggle = iconToggle;
    }

    public void ontier2IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier2IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_2");
        XUiC_MapAreaRebirth.tier2IconToggle = iconToggle;
    }

    public void ontier3IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier3IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_3");
        XUiC_MapAreaRebirth.tier3IconToggle = iconToggle;
    }

    public void ontier4IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier4IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_4");
        XUiC_MapAreaRebirth.tier4IconToggle = iconToggle;
    }

    public void ontier5IconPressed(XUiController _sender, int _mouseButton)
    {
        bool iconToggle = XUiC_MapAreaRebirth.tier5IconToggle;
        onIconPressed(ref iconToggle, "discovered_waypoint_5");
        XUiC_MapAreaRebirth.tier5IconToggle = iconToggle;
    }

    public override bool GetBindingValue(ref string value, string bindingName)
    {
        string bindingKey;

        if ((bindingKey = bindingName) != null)
        {
            switch (bindingKey)
            {
                // Each case returns a default number as a string and replaces it with a second
                // value in the purge scenario; for example, height is "712" normally and "670"
                // under purge.
                case "height":
                    value = "712";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "670";
                    }
                    return true;
                // Both branches give "712", so heightY is the same whichever scenario is active.
                case "heightY":
                    value = "712";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "712";
                    }
                    return true;
                case "heightY2":
                    value = "761";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "780";
                    }
                    return true;
                case "posY":
                    value = "-49";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "-91";
                    }
                    return true;
                case "clipY":
                    value = "-356";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "-335";
                    }
                    return true;
                // Exposes the scenario to the layout as the literal text "true" or "false".
                case "purge":
                    value = "false";
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = "true";
                    }
                    return true;
            }
        }

        // Any binding name not handled above falls through to the base map area.
        return base.GetBindingValue(ref value, bindingName);
    }
}
