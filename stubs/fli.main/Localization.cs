// Stand-in for Localization of FLI_Main (assembly fli.main), the maker's UI library, which is not here.
// It does the real work: it reads the program's own strings, "#key=text" lines, from the entry
// assembly's embedded resource "<emb>.<prefix>_<language>.txt", English when the language has none.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace FLI_Main
{
    public static class Localization
    {
        private static string _emb;
        private static string _prefix;
        private static string _loadedLanguage;
        private static Dictionary<string, string> _strings;

        public static string Language { get; set; } = "english";

        public static void SetEmbName(string emb, string prefix)
        {
            _emb = emb;
            _prefix = prefix;
            _loadedLanguage = null;
        }

        /// <summary>
        /// The text for a key, or null for a key the strings lack.
        /// </summary>
        public static string GetLocalizationString(string key)
        {
            if (_loadedLanguage != Language)
            {
                _strings = Load(Language) ?? Load("english") ?? new Dictionary<string, string>();
                _loadedLanguage = Language;
            }
            return _strings.TryGetValue(key, out string text) ? text : null;
        }

        private static Dictionary<string, string> Load(string language)
        {
            Stream stream = Assembly.GetEntryAssembly()?.GetManifestResourceStream($"{_emb}.{_prefix}_{language}.txt");
            if (stream == null)
            {
                return null;
            }
            var strings = new Dictionary<string, string>();
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        strings[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            return strings;
        }
    }
}
