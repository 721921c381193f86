/*
 * Each method forwards to the matching StringManager overload with typeof(ContentServicesStrings)
 * added, so string ids are scoped to this type. The text passed with each id is handed on
 * unchanged.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.ContentServicesKit
{
    abstract class ContentServicesStrings : StringManager
    {
        public static new string Get(int id, string s)
        {
            return StringManager.Get(typeof(ContentServicesStrings), id, s);
        }

        public static new string Get(StringList langs, int id, string s)
        {
            return StringManager.Get(langs, typeof(ContentServicesStrings), id, s);
        }

        public static new string GetSL(int id, string s)
        {
            return StringManager.GetSL(typeof(ContentServicesStrings), id, s);
        }
    }
}
