/*
 * Wraps the StringManager lookups with this class's type, so a call such as S.Get(48, "Add
 * folder") resolves id 48 under S, optionally for a given language list.
 */
using System;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportWpfKit
{
    internal abstract class S : StringManager
    {
        // required for every class which is using this string resource 
        public static string Get(Int32 id, String s)
        {
            return Get(typeof(S), id, s);
        }
        public static string Get(StringList langs, Int32 id, String s)
        {
            return Get(langs, typeof(S), id, s);
        }
        public static string GetSL(Int32 id, String s)
        {
            return GetSL(typeof(S), id, s);
        }
    }
}
