using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

/// <summary>
/// The mod's own game options: the custom* values of RebirthVariables. They are kept as
/// name/value properties in an XML file in the user's game data (RebirthData), one file for new
/// games and one for continued games, and loaded when the new/continue game window opens.
/// </summary>
public static class CustomGameOptions
{
    public static string GetOptionsPath(bool isContinueGame)
    {
        return GameIO.GetUserGameDataDir() + "/RebirthData/" + (isContinueGame ? "ContinueGameOptions.xml" : "NewGameOptions.xml");
    }

    /// <summary>
    /// Sets each option the file names to its value; options the file lacks, names that are not
    /// options, and values that don't convert to the option's type are left alone. With no path
    /// the file for a new or continued game is read; without that file nothing changes.
    /// </summary>
    public static void LoadGameOptions(string path, bool isContinueGame)
    {
        if (path == null)
        {
            path = GetOptionsPath(isContinueGame);
        }
        if (!File.Exists(path))
        {
            return;
        }
        foreach (XElement property in XElement.Load(path).Elements("property"))
        {
            string name = (string)property.Attribute("name") ?? "";
            FieldInfo option = typeof(RebirthVariables).GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (option != null && name.StartsWith("custom"))
            {
                try
                {
                    option.SetValue(null, Convert.ChangeType((string)property.Attribute("value"), option.FieldType, CultureInfo.InvariantCulture));
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    // A value that doesn't convert leaves its option as it was.
                    Log.Warning("CustomGameOptions: {0} has a value that isn't a {1}", name, option.FieldType.Name);
                }
            }
        }
    }
}
