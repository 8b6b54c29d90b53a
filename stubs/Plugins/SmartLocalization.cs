// Stand-in for the Smart Localization asset (SmartLocalization.LanguageManager), and for UnityEngine.TextAsset.
// A language is the Resources text "SmartLocalizationLanguage/Language.<code>": one "key=value" a line
// (text after the first '='; "\n" in a value is a line break; lines without '=' are skipped).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
    }

    public class LanguageManager : MonoBehaviour
    {
        const string languagePath = "SmartLocalizationLanguage/Language.";
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                }
                return instance;
            }
        }

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public bool IsCultureSupported(string languageCode) { return Load(languageCode) != null; }

        public void ChangeLanguage(string languageCode)
        {
            var file = Load(languageCode);
            if (file == null)
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            texts.Clear();
            foreach (var line in file.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
            CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = languageCode };
        }

        /// <summary>Keys starting with category (callers pass it with its dot, e.g. "Item.").</summary>
        public List<string> GetKeysWithinCategory(string category)
        {
            return texts.Keys.Where(k => k.StartsWith(category)).ToList();
        }

        /// <summary>The value in the loaded language, or null when the key is missing.</summary>
        public string GetTextValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : null;
        }

        static TextAsset Load(string languageCode) { return Resources.Load(languagePath + languageCode) as TextAsset; }
    }
}
