// Stand-in for the Easy Save plug-in (ES2, ES8), not the plug-in itself: a small save file. ES2 keeps
// values by key, read from the file under Application.persistentDataPath at first use; each
// Save and Delete writes the file at once, as the plug-in does, so that the next run reads them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    private static Dictionary<string, string> _values;

    static ES2()
    {
        Engine.Cleared += () => _values = null;
    }

    internal static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveData.txt"); }
    }

    internal static Dictionary<string, string> Values
    {
        get
        {
            if (_values == null)
            {
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] pair = line.Split('\t');
                        _values[pair[0]] = pair[1];
                    }
                }
            }
            return _values;
        }
    }

    public static void Save<T>(T data, string id)
    {
        Values[id] = Convert.ToString(data, CultureInfo.InvariantCulture);
        ES8.Synchronize();
    }

    public static T Load<T>(string id)
    {
        string text;
        if (!Values.TryGetValue(id, out text))
        {
            throw new KeyNotFoundException("No saved value for " + id);
        }
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string id)
    {
        return Values.ContainsKey(id);
    }

    public static void Delete(string id)
    {
        Values.Remove(id);
        ES8.Synchronize();
    }
}

public static class ES8
{
    /// <summary>
    /// Writes every value to the save file.
    /// </summary>
    public static void Synchronize()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in ES2.Values)
        {
            lines.Add(pair.Key + "\t" + pair.Value);
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(ES2.FilePath, lines);
    }
}
