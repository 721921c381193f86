/*
 * Fetches the conditions kit's messages by numeric id through StringManager, keying each lookup
 * with this class's type.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// The conditions kit's messages.
    /// </summary>
    internal static class ConditionStrings
    {
        public static string Get(int id, string s)
        {
            return StringManager.Get(typeof(ConditionStrings), id, s);
        }
    }
}
