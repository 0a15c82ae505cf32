/*
 * Reads every locale's text from one XML resource the first time a string is looked up, and keeps
 * it as tables of key to text per locale name. GetString then tries the current locale, then
 * English, then gives back the key itself.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using UnityEngine;

namespace Zenmetor.Localization
{
    /// <summary>
    /// The game's text for the current locale, read from Resources/Localization/Strings.xml. A key that
    /// the locale does not translate reads as its English text, and a key that has none as itself.
    /// </summary>
    public static class Strings
    {
        const string English = "en";
        const string ResourcePath = "Localization/Strings";

        /// <summary>
        /// Null until Locales first runs, which fills it once for the program's lifetime.
        /// </summary>
        static Dictionary<string, Dictionary<string, string>> locales;

        /// <summary>
        /// Language code of the text GetString gives, e.g. "en".
        /// </summary>
        public static string Locale { get; set; } = English;

        public static string GetString(string key)
        {
            if (key == null)
            {
                return null;
            }
            string text;
            // With Locale "fr", a key missing from the "fr" table but present in "en" gives the
            // English text; a key in neither gives the key.
            if (Lookup(Locale, key, out text) || Lookup(English, key, out text))
            {
                return text;
            }
            return key;
        }

        static bool Lookup(string locale, string key, out string text)
        {
            Dictionary<string, string> table;
            text = null;
            // A null locale returns false before TryGetValue, which would throw on a null key.
            return locale != null && Locales.TryGetValue(locale, out table) && table.TryGetValue(key, out text);
        }

        static Dictionary<string, Dictionary<string, string>> Locales
        {
            get
            {
                if (locales == null)
                {
                    // The table is set before loading, so a missing asset leaves it empty and the
                    // error is logged only once.
                    locales = new Dictionary<string, Dictionary<string, string>>();
                    TextAsset asset = Resources.Load<TextAsset>(ResourcePath);
                    if (asset == null)
                    {
                        Debug.LogError("Strings: " + ResourcePath + " is missing");
                        return locales;
                    }
                    foreach (XElement locale in XDocument.Parse(asset.text).Root.Elements("Locale"))
                    {
                        Dictionary<string, string> table = new Dictionary<string, string>();
                        foreach (XElement entry in locale.Elements("String"))
                        {
                            // A repeated key keeps its last entry.
                            table[(string)entry.Attribute("Key")] = entry.Value;
                        }
                        locales[(string)locale.Attribute("Name")] = table;
                    }
                }
                return locales;
            }
        }
    }
}
