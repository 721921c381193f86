/*
 * Adds a case-insensitive membership test to the string list.
 */
using System;

namespace TELTATRO.CoreKit
{
    public partial class StringList
    {
        public bool ContainsNoCase(string s)
        {
            return Contains(s, StringComparison.OrdinalIgnoreCase);
        }
    }
}
