// Stand-in for Easy Save 2 (ES2), the package the game saves its preferences and progress with.
// Values really go to files in the working folder, addressed as "file.txt?tag=name". Each file is
// plain text, one line per tag: the tag, then a tab before each value (an array has one value per
// element, none when empty). Strings are percent-encoded so they hold no tabs or line breaks.
// Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T data, string identifier)
    {
        List<string> values = new List<string>();
        if (data is System.Array array)
        {
            foreach (object element in array)
            {
                values.Add(Encode(element));
            }
        }
        else
        {
            values.Add(Encode(data));
        }
        SplitIdentifier(identifier, out string file, out string tag);
        Dictionary<string, string[]> entries = ReadFile(file);
        entries[tag] = values.ToArray();
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string[]> entry in entries)
        {
            lines.Add(entry.Key + (entry.Value.Length > 0 ? "\t" + string.Join("\t", entry.Value) : ""));
        }
        File.WriteAllLines(file, lines);
    }

    public static T Load<T>(string identifier)
    {
        return (T)Decode(ReadTag(identifier)[0], typeof(T));
    }

    public static T[] LoadArray<T>(string identifier)
    {
        string[] values = ReadTag(identifier);
        T[] result = new T[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            result[i] = (T)Decode(values[i], typeof(T));
        }
        return result;
    }

    public static bool Exists(string identifier)
    {
        SplitIdentifier(identifier, out string file, out string tag);
        return File.Exists(file) && ReadFile(file).ContainsKey(tag);
    }

    private static string[] ReadTag(string identifier)
    {
        SplitIdentifier(identifier, out string file, out string tag);
        if (!File.Exists(file))
        {
            throw new FileNotFoundException("ES2: no saved file " + file, file);
        }
        if (!ReadFile(file).TryGetValue(tag, out string[] values))
        {
            throw new KeyNotFoundException("ES2: no tag " + tag + " in " + file);
        }
        return values;
    }

    private static void SplitIdentifier(string identifier, out string file, out string tag)
    {
        // An identifier without "?tag=" makes IndexOf return -1, so Substring throws here, whereas
        // Easy Save 2 also accepts a plain file name.
        int query = identifier.IndexOf("?tag=", StringComparison.Ordinal);
        // Relative file names resolve under the process's working folder here, and the file is
        // tab-separated text; Easy Save 2 puts relative paths under Application.persistentDataPath
        // and writes its own binary format.
        file = Path.Combine(Environment.CurrentDirectory, identifier.Substring(0, query));
        tag = identifier.Substring(query + "?tag=".Length);
    }

    private static Dictionary<string, string[]> ReadFile(string file)
    {
        Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
        if (File.Exists(file))
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                string[] values = new string[parts.Length - 1];
                System.Array.Copy(parts, 1, values, 0, values.Length);
                entries[parts[0]] = values;
            }
        }
        return entries;
    }

    private static string Encode(object value)
    {
        if (value is string text)
        {
            return Uri.EscapeDataString(text);
        }
        if (value is Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", v.x, v.y, v.z);
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static object Decode(string text, Type type)
    {
        if (type == typeof(string))
        {
            return Uri.UnescapeDataString(text);
        }
        if (type == typeof(Vector3))
        {
            string[] parts = text.Split(',');
            return new Vector3(
                float.Parse(parts[0], CultureInfo.InvariantCulture),
                float.Parse(parts[1], CultureInfo.InvariantCulture),
                float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
