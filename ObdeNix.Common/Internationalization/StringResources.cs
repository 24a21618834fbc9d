using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ObdeNix.Common.Internationalization
{
    /// <summary>
    /// The integers are those that the programs take with -lang and --language.
    /// </summary>
    public enum LANGUAGE_ENUM
    {
        VI = 0,
        EN = 1,
        JA = 2
    }

    /// <summary>
    /// A program's texts, read from the language data file NAME.json beside it:
    /// { "VI": { "KEY": "text", ... }, "EN": { ... }, "JA": { ... } }.
    /// </summary>
    public static class StringResources
    {
        private static Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LANGUAGE_ENUM CurLang { get; private set; } = LANGUAGE_ENUM.EN;

        public static void SetLanguage(LANGUAGE_ENUM lang, string name)
        {
            var path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, name + ".json");
            var languages = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));

            _texts = languages[lang.ToString()];
            CurLang = lang;
        }

        /// <summary>
        /// The text of the key in the current language, or the key itself when it has none.
        /// </summary>
        public static string Find(string key)
        {
            return _texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
