using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The language table SCLuaEnvCC.txt under Application.dataPath: one row a line, the key, a tab, then its text.
/// </summary>
public static class LanguageSystem
{
    static Dictionary<string, string> table;

    /// <summary>
    /// The text of key. The table is read on the first call; a key not in it comes back as it is.
    /// </summary>
    public static string Get(string key)
    {
        if (table == null)
        {
            Dictionary<string, string> rows = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Application.dataPath + "/SCLuaEnvCC.txt"))
            {
                string[] columns = line.Split('\t');
                if (columns.Length > 1)
                    rows[columns[0]] = columns[1];
            }
            table = rows;
        }
        string text;
        return key != null && table.TryGetValue(key, out text) ? text : key;
    }
}
