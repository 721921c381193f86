/*
 * Maps language names as written in settings to NEST Language values for language analyzers and to
 * SnowballLanguage values for snowball stemmers. The two tables differ: the snowball one adds
 * algorithm names such as Porter, Kp and German2 and lacks languages such as Arabic, Chinese and
 * Greek. Lookups are case-sensitive because both dictionaries use the default string comparer.
 */
using System.Collections.Generic;
using Nest;

namespace TELTATRO.ElasticPcl
{
    public class NestLanguages
    {
        /// <summary>
        /// Keys are exact capitalized names, so english finds nothing while English does.
        /// </summary>
        private static Dictionary<string, Language> _analyzerLanguages = new Dictionary<string, Language>()
        {
            { "Arabic", Language.Arabic },
            { "Armenian", Language.Armenian },
            { "Basque", Language.Basque },
            { "Brazilian", Language.Brazilian },
            { "Bulgarian", Language.Bulgarian },
            { "Catalan", Language.Catalan },
            { "Chinese", Language.Chinese },
            { "Cjk", Language.Cjk },
            { "Czech", Language.Czech },
            { "Danish", Language.Danish },
            { "Dutch", Language.Dutch },
            { "English", Language.English },
            { "Finnish", Language.Finnish },
            { "French", Language.French },
            { "Galician", Language.Galician },
            { "German", Language.German },
            { "Greek", Language.Greek },
            { "Hindi", Language.Hindi },
            { "Hungarian", Language.Hungarian },
            { "Indonesian", Language.Indonesian },
            { "Irish", Language.Irish },
            { "Italian", Language.Italian },
            { "Latvian", Language.Latvian },
            { "Norwegian", Language.Norwegian },
            { "Persian", Language.Persian },
            { "Portuguese", Language.Portuguese },
            { "Romanian", Language.Romanian },
            { "Russian", Language.Russian },
            { "Sorani", Language.Sorani },
            { "Spanish", Language.Spanish },
            { "Swedish", Language.Swedish },
            { "Turkish", Language.Turkish },
            { "Thai", Language.Thai }
        };
        
        private static Dictionary<string, SnowballLanguage> _snowballLanguages = new Dictionary<string, SnowballLanguage>()
        {
            { "Armenian", SnowballLanguage.Armenian },
            { "Basque", SnowballLanguage.Basque },
            { "Catalan", SnowballLanguage.Catalan },
            { "Danish", SnowballLanguage.Danish },
            { "Dutch", SnowballLanguage.Dutch },
            { "English", SnowballLanguage.English },
            { "Finnish", SnowballLanguage.Finnish },
            { "French", SnowballLanguage.French },
            { "German", SnowballLanguage.German },
            { "German2", SnowballLanguage.German2 },
            { "Hungarian", SnowballLanguage.Hungarian },
            { "Italian", SnowballLanguage.Italian },
            { "Kp", SnowballLanguage.Kp },
            { "Lovin", SnowballLanguage.Lovins },
            { "Norwegian", SnowballLanguage.Norwegian },
            { "Porter", SnowballLanguage.Porter },
            { "Portuguese", SnowballLanguage.Portuguese },
            { "Romanian", SnowballLanguage.Romanian },
            { "Russian", SnowballLanguage.Russian },
            { "Spanish", SnowballLanguage.Spanish },
            { "Swedish", SnowballLanguage.Swedish },
            { "Turkish", SnowballLanguage.Turkish },
        };

        /// <summary>
        /// These return the live dictionaries, so a change made through them affects every later
        /// lookup.
        /// </summary>
        public static Dictionary<string, Language> AnalyzerLanguages => _analyzerLanguages;
        public static Dictionary<string, SnowballLanguage> SnowballLanguages => _snowballLanguages;

        /// <summary>
        /// An unknown name gives null; a null lang makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public static Language? GetAnalyzerLanguage(string lang)
        {
            return AnalyzerLanguages.TryGetValue(lang, out var analyzerLanguage) ? analyzerLanguage : (Language?) null;
        }

        /// <summary>
        /// Unlike GetAnalyzerLanguage, an unknown name such as Arabic gives
        /// default(SnowballLanguage) rather than null, so callers always get a value.
        /// </summary>
        public static SnowballLanguage GetSnowballLanguage(string lang)
        {
            SnowballLanguages.TryGetValue(lang, out var snowballLanguage);
            return snowballLanguage;
        }
    }
}
