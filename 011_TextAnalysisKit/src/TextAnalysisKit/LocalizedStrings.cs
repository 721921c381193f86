/*
 * Routes this assembly's localized-string lookups to StringManager, passing
 * typeof(LocalizedStrings) together with a numeric id and default text.
 */
using TELTATRO.CoreKit;

namespace TextAnalysisKit
{
    internal abstract class LocalizedStrings : StringManager
    {
        public static string Get(int id, string s)
        {
            return Get(typeof(LocalizedStrings), id, s);
        }
        public static string Get(StringList langs, int id, string s)
        {
            return Get(langs, typeof(LocalizedStrings), id, s);
        }
        public static string GetSL(int id, string s)
        {
            return GetSL(typeof(LocalizedStrings), id, s);
        }
    }
}
