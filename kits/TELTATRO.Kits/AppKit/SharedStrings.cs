/*
 * Each property looks its text up anew through StringManager, by this type and a number, passing
 * the English text as the default.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Texts every dialog shares.
    /// </summary>
    public static class SharedStrings
    {
        public static string DialogOK => StringManager.Get(typeof(SharedStrings), 1, "OK");

        public static string DialogCancel => StringManager.Get(typeof(SharedStrings), 2, "Cancel");

        public static string ErrorTitle => StringManager.Get(typeof(SharedStrings), 3, "Error");

        /// <summary>
        /// This is a format string whose {0} the caller fills in with string.Format.
        /// </summary>
        public static string MustNotBeEmpty => StringManager.Get(typeof(SharedStrings), 4, "'{0}' must not be empty.");
    }
}
