// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A selector of a number.</summary>
public class XUiC_ComboBoxInt : XUiC_ComboBox<long>
{
}
