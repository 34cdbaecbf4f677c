// Stand-in for the program's missing hidden-string table: not the real table and no decoder.
// ResolveString(id) returns the id as text, or, for the few ids whose shape the code parses, the
// placeholder that the file named by the environment variable GALMETO_STRINGS gives (lines "id=text").
// A placeholder is never the hidden text and says nothing of it.
using System;
using System.Collections.Generic;
using System.IO;

internal static class StringResolver
{
    private static readonly Dictionary<int, string> placeholders = LoadPlaceholders();

    private static Dictionary<int, string> LoadPlaceholders()
    {
        var map = new Dictionary<int, string>();
        string path = Environment.GetEnvironmentVariable("GALMETO_STRINGS");
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return map;
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            if (eq > 0 && int.TryParse(line.Substring(0, eq).Trim(), out int id))
                map[id] = line.Substring(eq + 1);
        }
        return map;
    }

    public static string ResolveString(int id)
    {
        return placeholders.TryGetValue(id, out string text) ? text : id.ToString();
    }
}
