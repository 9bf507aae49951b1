// Stand-in for the localization package (its static Language class). Texts come from sheets of
// key=value lines, one file per language and sheet: Languages/<code>/<sheet>.txt under the
// application's folder. A key that is not found comes back unchanged.
// Only the members the game's scripts call.
using System;
using System.IO;

public static class Language
{
    private static string current = "EN";

    public static string Get(string key, string sheet)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Languages", current, sheet + ".txt");
        if (File.Exists(path))
        {
            foreach (string line in File.ReadLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0 && line.Substring(0, split).Trim() == key)
                {
                    return line.Substring(split + 1).Trim();
                }
            }
        }
        return key;
    }

    public static void SwitchLanguage(string code)
    {
        current = code;
    }
}
