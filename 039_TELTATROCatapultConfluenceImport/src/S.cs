/*
 * Looks up localized strings for this assembly by forwarding to StringManager with typeof(S),
 * which scopes the numeric ids to this class.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    internal abstract class S : StringManager
    {
        public static string Get(int id, string s)
        {
            return StringManager.Get(typeof(S), id, s);
        }

        public static string Get(StringList langs, int id, string s)
        {
            return StringManager.Get(langs, typeof(S), id, s);
        }

        public static string GetSL(int id, string s)
        {
            return StringManager.GetSL(typeof(S), id, s);
        }
    }
}
