/*
 * Routes this assembly's string lookups to StringManager, passing its own type as the resource key
 * and s as the fallback text, optionally with a language list or through GetSL.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMsExcelImportUserInterfaceKit
{
    abstract class StringResources : StringManager
    {
        public static string Get(int id, string s)
        {
            return Get(typeof(StringResources), id, s);
        }
        public static string Get(StringList langs, int id, string s)
        {
            return Get(langs, typeof(StringResources), id, s);
        }
        public static string GetSL(int id, string s)
        {
            return GetSL(typeof(StringResources), id, s);
        }
    }
}
