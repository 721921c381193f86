using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Orders strings by their UTF-16 code units, the order a browser's string comparison gives,
    /// so that sorted keys can be searched by range there.
    /// </summary>
    public class UnicodeStringComparer : IComparer<string>
    {
        public static UnicodeStringComparer Shared { get; } = new UnicodeStringComparer();

        public int Compare(string x, string y)
        {
            return string.CompareOrdinal(x, y);
        }
    }
}
