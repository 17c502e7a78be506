/*
 * Loads the strings for the saved language, "en" by default, from the resource
 * Localization/<language> and looks them up by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    [SerializeField] private List<StringEntry> m_Strings = new List<StringEntry>();

    public string Language { get; private set; }

    public void InitWithSavedLanguage()
    {
        // The language comes from saved data, so SaveManager must be ready before this runs.
        Language = SaveManager.Instance.Load("Language", "en");
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Localization/" + Language).text, this);
    }

    public string GetLocalizedString(string key)
    {
        StringEntry entry = m_Strings.Find(s => s.Key == key);
        // A missing key returns the key itself, so untranslated text shows its key instead of
        // failing.
        return entry != null ? entry.Value : key;
    }
}
