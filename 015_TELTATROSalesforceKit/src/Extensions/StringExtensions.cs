/*
 * Joins strings into comma-separated, single-quoted literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.SalesforceKit.Extensions;

public static class StringExtensions
{
    static public String ToInQuery( this IEnumerable<String> items )
    {
        // Backslashes are doubled before quotes are escaped, so o'k becomes 'o\'k' and null
        // becomes ''.
        return string.Join( ",", items.Select( x => $"'{x?.Replace( "\\", "\\\\" ).Replace( "'", "\\'" )}'" ) );
    }
}
