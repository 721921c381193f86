/*
 * Looks up localized strings for this kit by passing its own type as the lookup key to
 * StringManager, together with a numeric id and fallback text.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultCodeSnippetEditorKit {
    internal abstract class StringLookup : StringManager {
        public static string Get(int id, string s) {
            return StringManager.Get(typeof(StringLookup), id, s);
        }

        public static string Get(StringList langs, int id, string s) {
            return StringManager.Get(langs, typeof(StringLookup), id, s);
        }

        public static string GetSL(int id, string s) {
            return StringManager.GetSL(typeof(StringLookup), id, s);
        }
    }
}
