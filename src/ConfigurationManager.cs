/*
 * Key-value configuration filled from the Configuration resource; Initialize must run before any
 * lookup, and GetIntValue parses the stored text on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigurationManager : Singleton<ConfigurationManager>
{
    [SerializeField] private List<StringEntry> m_Values = new List<StringEntry>();

    public void Initialize()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Configuration").text, this);
    }

    public int GetIntValue(string key, int defaultValue)
    {
        StringEntry entry = m_Values.Find(v => v.Key == key);
        // A missing key returns defaultValue; a stored value that isn't an integer throws
        // FormatException.
        return entry != null ? int.Parse(entry.Value) : defaultValue;
    }
}
