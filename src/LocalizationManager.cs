using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The word table of Resources/Localization.csv: a key column and one column per language. The
/// first language column is the language at start.
/// </summary>
public class LocalizationManager
{
    private static LocalizationManager instanceInternal;

    public static LocalizationManager instance
    {
        get
        {
            if (instanceInternal == null)
                instanceInternal = new LocalizationManager();
            return instanceInternal;
        }
    }

    public event Action OnChangeLanguage;

    /// <summary>
    /// The language codes of the table, in column order.
    /// </summary>
    public List<string> tags;

    private Dictionary<string, Dictionary<string, object>> words = new Dictionary<string, Dictionary<string, object>>();
    private string lang;

    private LocalizationManager()
    {
        List<Dictionary<string, object>> rows = CSVReader.Read(Resources.Load<TextAsset>("Localization"));
        foreach (Dictionary<string, object> row in rows)
            words[row["key"].ToString()] = row;
        tags = rows[0].Keys.Where(k => k != "key").ToList();
        lang = tags[0];
    }

    public string GetLang()
    {
        return lang;
    }

    public void SetLang(string tag)
    {
        lang = tag;
        if (OnChangeLanguage != null)
            OnChangeLanguage();
    }

    public string GetWord(string key)
    {
        return words[key][lang].ToString();
    }
}
