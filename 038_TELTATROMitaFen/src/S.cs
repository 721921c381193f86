/*
 * Gives this namespace its string lookups. Each helper forwards to StringManager with typeof(S) as
 * the owner type, so callers pass only an id, default text and, optionally, languages.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.MitaFen;

internal abstract class S : StringManager
{
    public static string Get(int id, string s)
    {
        return Get(typeof(S), id, s);
    }

    public static string Get(StringList langs, int id, string s)
    {
        return Get(langs, typeof(S), id, s);
    }

    public static string GetSL(int id, string s)
    {
        return GetSL(typeof(S), id, s);
    }
}
