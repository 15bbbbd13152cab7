namespace RebirthUtils.Classes
{
    /// <summary>
    /// The namespace the UI patches import (`using RebirthUtils.Classes;` and
    /// `using static RebirthUtils.Classes.RebirthUtilities;`). The mod's helpers themselves live in
    /// the global RebirthUtilities; nothing the patches call is held here.
    /// </summary>
    public static class RebirthUtilities
    {
    }
}
