/*
 * Keeps saved values as strings in memory, loaded from save.txt under the persistent data path
 * when the singleton is first built and rewritten in full on each Save. Values pass through
 * Convert with the invariant culture both ways, so Load must name a type the stored text converts
 * to, or it throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class SaveManager : Singleton<SaveManager>
{
    private readonly string m_Path = Path.Combine(Application.persistentDataPath, "save.txt");
    private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();
    private readonly Dictionary<string, bool> m_CloudKeys = new Dictionary<string, bool>();

    public SaveManager()
    {
        IsNewGame = !File.Exists(m_Path);
        if (!IsNewGame)
        {
            // A line without a tab throws here; text after a second tab is dropped.
            foreach (string[] entry in File.ReadAllLines(m_Path).Select(line => line.Split('\t')))
                m_Values[entry[0]] = entry[1];
        }
    }

    public bool IsNewGame { get; }
    public bool ChallengePrepBoostFTUX => Load(nameof(ChallengePrepBoostFTUX), false);

    public void AddCloudKey(string key, bool isBool)
    {
        m_CloudKeys[key] = isBool;
    }

    public T Load<T>(string key, T defaultValue)
    {
        // For example, Save("x", true) stores "True", which Load("x", false) turns back into true;
        // a missing key gives the default.
        return m_Values.TryGetValue(key, out string value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
    }

    public void Save<T>(string key, T value)
    {
        m_Values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(m_Path, m_Values.Select(entry => entry.Key + "\t" + entry.Value));
    }
}
