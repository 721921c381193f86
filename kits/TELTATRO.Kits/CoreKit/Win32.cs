using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// What the program asks of the Windows shell, done here in managed code.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Compares as the shell sorts file names: runs of digits by their number ("v2" before
        /// "v10"), the rest ignoring case.
        /// </summary>
        public static int StrCmpLogicalW(string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                    int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                    if (c != 0)
                        return Math.Sign(c);
                    continue;
                }
                int d = string.Compare(a[i].ToString(), b[j].ToString(), StringComparison.OrdinalIgnoreCase);
                if (d != 0)
                    return Math.Sign(d);
                i++;
                j++;
            }
            return Math.Sign((a.Length - i).CompareTo(b.Length - j));
        }
    }
}
