/*
 * Thin wrappers that hand the Strings type to the inherited StringManager lookups, so each call is
 * keyed by that type plus the given id and string.
 */
using TELTATRO.CoreKit;

namespace Cli.ConsoleAsyncKit {
    abstract class Strings : StringManager {
        public static string Get(int id, string s) {
            return Get(typeof(Strings), id, s);
        }

        public static string Get(StringList langs, int id, string s) {
            return Get(langs, typeof(Strings), id, s);
        }

        public static string GetSL(int id, string s) {
            return GetSL(typeof(Strings), id, s);
        }

    }
}
