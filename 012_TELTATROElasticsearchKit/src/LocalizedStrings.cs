/*
 * Passes this class's type to the StringManager lookups, so every numbered string used in this
 * namespace is resolved under that key.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.ElasticsearchKit
{
    internal abstract class LocalizedStrings : StringManager
    {
        public static new string Get(int id, string s) { return Get(typeof(LocalizedStrings), id, s); }
        public static new string Get(StringList langs, int id, string s) { return Get(langs, typeof(LocalizedStrings), id, s); }

        public static new string GetSL(int id, string s) { return GetSL(typeof(LocalizedStrings), id, s); }
    }
}
