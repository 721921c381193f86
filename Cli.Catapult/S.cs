using TELTATRO.CoreKit;

namespace Cli.Catapult
{
    /// <summary>
    /// String lookups for the program's start, keyed by typeof(S).
    /// </summary>
    internal abstract class S : StringManager
    {
        public static string Get(int id, string s)
        {
            return Get(typeof(S), id, s);
        }
    }
}
