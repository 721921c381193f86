using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Base of each assembly's string table class (S, Strings, LocalizedStrings, ...). A lookup
    /// names the table's type and the string's id; the text given with the id is the product's
    /// own (English) text. No translated tables ship with this build, so every lookup answers
    /// with the given text.
    /// </summary>
    public abstract partial class StringManager
    {
        public static string Get(Type table, int id, string s)
        {
            return s;
        }

        public static string Get(StringList langs, Type table, int id, string s)
        {
            return s;
        }

        /// <summary>
        /// A lookup keyed by the (English) text itself rather than by an id.
        /// </summary>
        public static string Get(Type table, string s)
        {
            return s;
        }

        /// <summary>
        /// The text in the source language, whatever the user's language is.
        /// </summary>
        public static string GetSL(Type table, int id, string s)
        {
            return s;
        }
    }
}
