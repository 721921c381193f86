/*
 * Passes each id and string to StringManager's Get, keyed by this type.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMsExcelImportKit
{
    abstract class S : StringManager
    {
        public static string Get(int id, string s)
        {
            return Get(typeof(S), id, s);
        }
    }
}
