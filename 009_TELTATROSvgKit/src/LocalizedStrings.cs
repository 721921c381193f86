/*
 * Static helpers that forward each call to the matching StringManager method, always passing
 * typeof(LocalizedStrings) so that every lookup is tied to this type; one overload also takes a
 * language list.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.SvgKit
{
    internal abstract class LocalizedStrings : StringManager
    {
        //============================================================
        // INTERFACE

        public static string Get(int id, string s)
        {
            return StringManager.Get(typeof(LocalizedStrings), id, s);
        }
        public static string Get(StringList langs, int id, string s)
        {
            return StringManager.Get(langs, typeof(LocalizedStrings), id, s);
        }
        public static string GetSL(int id, string s)
        {
            return StringManager.GetSL(typeof(LocalizedStrings), id, s);
        }
    }
}
