/*
 * Wraps StringManager's Get and GetSL lookups, fixing the type argument to ProcessManagerStrings
 * so callers pass only the id, the string and an optional language list.
 */
namespace App.ProcessManager
{
    using TELTATRO.CoreKit;

    abstract class ProcessManagerStrings : StringManager
    {
        public static string Get(int id, string s) { return Get(typeof(ProcessManagerStrings), id, s); }
        public static string Get(StringList langs, int id, string s) { return Get(langs, typeof(ProcessManagerStrings), id, s); }
        public static string GetSL(int id, string s) { return GetSL(typeof(ProcessManagerStrings), id, s); }
    }
}
