using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.Scripts.AppData;
using Assets.Scripts.Core.Localization;
using UnityEngine;

/// <summary>
/// The game's language and its text tables. Localisation is the language that Lang.Transl
/// translates into; EnterPointMainMenu sets it from the options. A language's table is the
/// resource Localization/&lt;LocalisationE name&gt; (an XML list of Entry key="..." elements), read
/// on the first translation into that language; a key with no entry is its own text, so English,
/// whose keys are the texts, needs entries only where a key is not.
/// </summary>
public static class Localisator
{
    public enum LocalisationE
    {
        English,
        Russian,
        Deuche,
        Romanian,
        Spanish,
        French,
        Ukrainian,
        Japanese,
        PortugueseBrazilian,
        SimplifiedChinese
    }

    public static LocalisationE Localisation = LocalisationE.English;

    private static readonly Dictionary<LocalisationE, Dictionary<string, string>> _tables =
        new Dictionary<LocalisationE, Dictionary<string, string>>();

    /// <summary>
    /// Forgets the tables read so far, so each language's table is read again from the resources
    /// when it is next needed.
    /// </summary>
    public static void Init()
    {
        _tables.Clear();
    }

    internal static string Translate(string key)
    {
        string text;
        if (GetTable(Localisation).TryGetValue(key, out text))
            return text;
        return key;
    }

    private static Dictionary<string, string> GetTable(LocalisationE language)
    {
        Dictionary<string, string> table;
        if (_tables.TryGetValue(language, out table))
            return table;

        table = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + language);
        // A language without a table file has no entries: every key is its own text.
        if (asset != null && !string.IsNullOrEmpty(asset.text))
        {
            LocalisationTable data = new Serializator<LocalisationTable>(string.Empty).LoadFromTextAsset(asset);
            foreach (LocalisationEntry entry in data.Entries)
            {
                table[entry.Key] = entry.Text;
            }
        }
        _tables[language] = table;
        return table;
    }

    [XmlRoot("Localisation")]
    public class LocalisationTable
    {
        [XmlElement("Entry")]
        public List<LocalisationEntry> Entries = new List<LocalisationEntry>();
    }

    public class LocalisationEntry
    {
        [XmlAttribute("key")]
        public string Key;

        [XmlText]
        public string Text;
    }

    /// <summary>
    /// Marks a list of LocalisationData in a behaviour task, so the task's editor offers the
    /// localisation keys for its entries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// A text of a behaviour task, given by its key (the url of the text in the tables).
    /// </summary>
    [Serializable]
    public class LocalisationData
    {
        public string Url = string.Empty;

        public string TranslateWithUrl()
        {
            return Lang.Transl(Url);
        }
    }
}
