using System;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    /// <summary>
    /// <see cref="Salesforce"/> specialized string manager.
    /// </summary>
    abstract class S: StringManager
    {
        /// <summary>
        /// Gets the string with the ID "id".  If not found, returns the default 's.
        /// </summary>
        public static String Get( Int32 id, String s )
        {
            // Looks the id up in this assembly's string table; returns s when the id is absent.
            return Get( typeof( S ), id, s );
        }

        /// <summary>
        /// Caller supplies a list of preferred languages in which the output string may
        /// appear.  If the string is found in one of the languages in the given order
        /// then that translation is returned.  Finally the application langauge list
        /// is interrogated in order (if there was one) and then default string.
        /// </summary>
        public static String Get( StringList langs, Int32 id, String s )
        {
            // Tries the given languages in order, then the application languages, then s.
            return Get( langs, typeof( S ), id, s );
        }

        /// <summary>
        /// Styles the interpolated string.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="s">string</param>
        public static String GetSL( Int32 id, String s )
        {
            // Same lookup as Get, but returns the styled form of the string.
            return GetSL( typeof( S ), id, s );
        }
    }
}
