// ReSharper disable StringLiteralTypo, RedundantNameQualifier


namespace Launcher.DotNetCoreKit
{
    /// <summary>
    /// Abstract with only static wrappers, each passing typeof(LocalizedStrings) to the
    /// StringManager methods so lookups use this type.
    /// </summary>
    internal abstract class LocalizedStrings : TELTATRO.CoreKit.StringManager
    {
        public static string Get(int id, string s)         => Get(typeof(LocalizedStrings), id, s);
        /// <summary>
        /// Same lookup with an explicit StringList of languages.
        /// </summary>
        public static string Get(TELTATRO.CoreKit.StringList langs, int id, string s)  => Get(langs, typeof(LocalizedStrings), id, s);
        public static string GetSL(int id, string s)       => GetSL(typeof(LocalizedStrings), id, s);
    }
}
