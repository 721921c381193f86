/*
 * Static helpers that look up strings through StringManager, passing this class's type together
 * with the given id and string, optionally with a language list.
 */
using TELTATRO.CoreKit;

namespace Service.ProcessManager.Client
{
    internal abstract class StringResources: StringManager
    {
        public static string Get(int id, string s) => StringManager.Get(typeof(StringResources), id, s);
        public static string Get(StringList langs, int id, string s) => StringManager.Get(langs, typeof(StringResources), id, s);

        public static string GetSL(int id, string s) => StringManager.GetSL(typeof(StringResources), id, s);
    }
}
