// Stand-in for I2 Localization: terms are read from the translation file shipped with the game
// (Resources/I2Languages.tsv: a Key column, then one column per language). An unknown term gives null.
// The current language is kept in PlayerPrefs, as the package does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static List<string> languages;
        static Dictionary<string, string[]> terms;
        const string Key = "I2 Language";

        static void Load()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.tsv"));
            languages = lines[0].Split('\t').Skip(1).ToList();
            foreach (var l in lines.Skip(1).Where(l => l.Length > 0)) { var c = l.Split('\t'); terms[c[0]] = c.Skip(1).ToArray(); }
        }
        public static List<string> GetAllLanguages() { Load(); return languages.ToList(); }
        public static string CurrentLanguage
        {
            get { Load(); var l = PlayerPrefs.GetString(Key, ""); return languages.Contains(l) ? l : languages[0]; }
            set { Load(); if (languages.Contains(value) && value != CurrentLanguage) PlayerPrefs.SetString(Key, value); }
        }
        public static string GetTranslation(string term)
        {
            Load();
            if (term == null || !terms.TryGetValue(term, out var t)) return null;
            int i = languages.IndexOf(CurrentLanguage);
            return i < t.Length ? t[i].Replace("\\n", "\n") : null;
        }
    }
}
