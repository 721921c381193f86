using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;


namespace TELTATRO.CorePcl
{
    /// <summary>
    /// Wrapper class of List string to facilitate loading/saving from/to a single string
    /// </summary>
    public class StringList : List<string>
    {
        /// <summary>
        /// The delimiters of the string, used for loading/saving
        /// </summary>
        public char[] Delimiters
        {
            get { return mDelimiterArray; }
            set { mDelimiterArray = value; }
        }

        /// <summary>
        /// A reference to the interal List
        /// </summary>
        public List<string> List
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// By default items are separated by newline characters.
        /// </summary>
        private char[] mDelimiterArray = new char[] { '\n' };

        #region CTORs

        /// <summary>
        /// Default CTOR
        /// </summary>
        public StringList()
        {
        }


        /// <summary>
        /// CTOR creates a string list with the given initial capacity
        /// </summary>
        /// <param name="capacity">the initial capacity of the StringList</param>
        public StringList(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Converts an array to a list
        /// </summary>
        /// <param name="a">Array of strings</param>
        public StringList(string[] a)
            : base(a.Length)
        {
            foreach (string s in a)
            {
                if (!string.IsNullOrEmpty(s))
                    Add(s);
            }
        }

        /// <summary>
        /// Converts a list to a list
        /// </summary>
        /// <param name="list">AList of strings</param>
        public StringList(List<string> list)
            : base(list.Count)
        {
            foreach (string s in list)
            {
                if (!string.IsNullOrEmpty(s))
                    Add(s);
            }
        }

        public StringList(IEnumerable<string> list) : base(16)
        {
            foreach (var s in list)
            {
                if (!string.IsNullOrEmpty(s))
                    Add(s);
            }
        }

        /// <summary>
        /// CTOR that calls load
        /// </summary>
        /// <param name="path">the string to load</param>
        public StringList(string path)
        {
            char[] dels = { ';' };
            mDelimiterArray = dels;
            Load(path, dels);
        }

        /// <summary>
        /// CTOR that calls load. The given delimiter is also 
        /// used when saving to a string.
        /// </summary>
        /// <param name="path">the string to load</param>
        /// <param name="del">the delimiter</param>
        public StringList(string path, char del)
        {
            char[] dels = new char[1];
            dels[0] = del;
            mDelimiterArray = dels;
            Load(path, mDelimiterArray);
        }

        /// <summary>
        /// CTOR that calls load. All the delimiters are used
        /// when loading. The first delimiter is used when
        /// saving.
        /// </summary>
        /// <param name="path">the string to load</param>
        /// <param name="delarray">the delimiters</param>
        public StringList(string path, char[] delarray)
        {
            mDelimiterArray = delarray;
            Load(path, delarray);
        }

        /// <summary>
        /// CTOR sets the delimiters. Call Load 
        /// to load the list.
        /// </summary>
        /// <param name="dels">The delimiters</param>
        public StringList(char[] dels)
        {
            mDelimiterArray = dels;
        }

        /// <summary>
        /// CTOR sets the delimiter. Call Load
        /// to load the list.
        /// </summary>
        /// <param name="del">The delimiter</param>
        public StringList(char del)
        {
            char[] dels = new char[1];
            dels[0] = del;
            mDelimiterArray = dels;
        }

        #endregion

        /// <summary>
        /// Given another list of strings. add on the unique strings.
        /// </summary>
        /// <param name="other">the other list to add from</param>
        public void AddUnique(IEnumerable<string> other)
        {
            if (other == null)
                return;
            foreach (string s in other)
            {
                AddUnique(s);
            }
        }

        /// <summary>
        /// Given another list of strings, add on the unique strings using
        /// the given string comparison. Case sensitivity is dependent
        /// on the comparison.
        /// </summary>
        /// <param name="other"></param>
        /// <param name="cmp"></param>
        public void AddUnique(IEnumerable<string> other, StringComparison cmp)
        {
            if (other == null)
                return;
            foreach (string s in other)
            {
                AddUnique(s, cmp);
            }
        }

        /// <summary>
        /// Add the string if it is not already there.
        /// </summary>
        /// <param name="a"></param>
        public bool AddUnique(string a)
        {
            if (IndexOf(a) == -1)
            {
                this.Add(a);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add the string if it is not already there. Use the given string comparison.
        /// </summary>
        /// <param name="a">a string to add</param>
        /// <param name="cmp">the comparison to use</param>
        public bool AddUnique(string a, StringComparison cmp)
        {
            if (IndexOf(a, cmp) == -1)
            {
                this.Add(a);
                return true;
            }
            return false;
        }


        /// <summary>
        /// If this StringList contains the given string, compared with the given comparison.
        /// </summary>
        /// <param name="s">some string to look for</param>
        public bool Contains(string s, StringComparison cmp)
        {

            return IndexOf(s, cmp) >= 0;
        }

        /// <summary>
        /// Check if this and the other have the same strings in the same order.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IList<string> other)
        {
            if (other == null)
                return false;
            if (other.Count != this.Count)
                return false;
            int i = 0;
            foreach (string s in other)
            {
                // Uses string ==, which is ordinal and case-sensitive.
                if (s != this[i++])
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Attempts to find the item in the list that starts with. The first one
        /// found will be returned.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="cmp"></param>
        /// <returns></returns>
        public string FindStartsWith(string s, StringComparison cmp)
        {
            // A null entry in the list throws here.
            foreach (string str in List)
            {
                if (str.StartsWith(s, cmp))
                    return str;
            }

            return null;
        }


        /// <summary>
        /// Find the first occurance of a string using the
        /// given string comparison.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="cmp"></param>
        /// <returns></returns>
        public int IndexOf(string s, StringComparison cmp)
        {
            int i = 0;
            foreach (string elem in List)
            {
                // A null entry in the list throws here.
                if (elem.Equals(s, cmp))
                {
                    return i;
                }
                i++;
            }

            return -1;
        }


        /// <summary>
        /// Returns a new list containing the intersection of this and the other
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public StringList Intersect(IEnumerable<string> other)
        {
            return Intersect(other, false);
        }

        /// <summary>
        /// Returns a new list containing the intersection of this and the other
        /// optionally allowing duplicates in that new list
        /// </summary>
        /// <param name="other"></param>
        /// <param name="allowDuplicates"></param>
        /// <returns></returns>
        public StringList Intersect(IEnumerable<string> other, bool allowDuplicates)
        {
            if (other == null)
                return this;
            StringList n = new StringList();
            foreach (string s in other)
            {
                if (this.Contains(s))
                {
                    if (allowDuplicates)
                        n.Add(s);
                    else
                        n.AddUnique(s);
                }
            }

            return n;
        }

        /// <summary>
        /// Removes the strings in this that are also in the other.
        /// </summary>
        /// <param name="other"></param>
        public void RemoveIntersection(IEnumerable<string> other)
        {
            if (other == null)
                return;
            foreach (string s in other)
            {
                if (Contains(s))
                    Remove(s);
            }
        }

        /// <summary>
        /// Remove all strings that are equal to s based on the 
        /// given string comparison.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="cmp"></param>
        /// <returns></returns>
        public int RemoveAll(string s, StringComparison cmp)
        {
            int ret = 0;
            int count = this.Count;
            int cur = 0;
            // Iterates backwards so RemoveAt does not shift indices still to be visited.
            for (cur = count - 1; cur >= 0; cur--)
            {
                if (this[cur].Equals(s, cmp))
                {
                    RemoveAt(cur);
                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes all strings that are equal to the given string s.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int RemoveAll(string s)
        {
            int ret = 0;
            int count = this.Count;
            int cur = 0;
            for (cur = count - 1; cur >= 0; cur--)
            {
                if (this[cur] == s)
                {
                    RemoveAt(cur);
                    ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts the list into a delimited string
        /// </summary>
        /// <param name="del">The delimiter to use</param>
        /// <returns></returns>
        public string Save(string del)
        {
            if (Count == 0)
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder(256);
            bool skip = false;
            bool saveSpace = false;
            bool lastWasSlashN = false;
            bool hwnl = false;
            bool spacedel = false;
            bool surrounded = false;
            string escapeDel = null;

            // These codes mirror the codes Load recognizes, so Save and Load can round-trip.
            if (del == "N")
            {
                del = Environment.NewLine;
            }
            else if (del == "C")
            {
                del = " ";
                spacedel = true;
            }
            else if (del == "T")
            {
                del = ",";
                surrounded = true;
            }
            else if (del == "S")
            {
                del = " ";
                hwnl = true;
            }
            else if (del == "P")
            {
                del = "||";
            }
            else if (del == "K")
            {
                del = ";";
                escapeDel = "\\;";
            }
            else if (del == "L")
            {
                del = ":";
                escapeDel = "\\:";
            }
            else if (del == "A")
            {
                del = "\t";
                lastWasSlashN = true;
            }

            foreach (string s in this)
            {
                // Once the builder has content, every later item is preceded by a delimiter.
                if (!saveSpace)
                {
                    if (builder.Length > 0)
                        saveSpace = true;
                }
                string sa = s;
                if (saveSpace)
                {
                    if (del != null)
                    {
                        // In the tab format, an item that is a single "\t" stands for an empty
                        // value, and the next separator is skipped.
                        if (skip)
                        {
                            skip = false;
                        }
                        else
                        {
                            builder.Append(del);
                        }
                    }
                }
                // Quoted items always get a trailing space, so C, T and S output ends in a space.
                if ((spacedel || surrounded || (hwnl && s.IndexOf(' ') >= 0)) == true)
                {
                    builder.Append("\"");
                    builder.Append(s);
                    builder.Append("\" ");
                }
                else
                {
                    if (escapeDel != null)
                    {
                        // For example, with K the item "a;b" is written as "a\;b".
                        sa = sa.Replace(del, escapeDel);
                    }
                    else if (lastWasSlashN == true && sa == "\t")
                    {
                        skip = true;
                    }
                    builder.Append(sa);
                }
            }

            return builder.ToString();
        }


        /// <summary>
        /// Converts the list into a string using the first delimitter
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Save(mDelimiterArray[0].ToString());
        }

        /// <summary>
        /// Converts the list into a string from the given delimiter
        /// </summary>
        public string ToString(char del)
        {
            return Save(del.ToString());
        }


        /// <summary>
        /// Returns a list of the strings with any duplicates removed,
        /// as defined by the given string comparison.
        /// </summary>
        /// <returns></returns>
        public StringList ToUnique(StringComparison cmp)
        {
            StringList sl = new StringList();
            sl.AddUnique(this, cmp);
            return sl;
        }


        /// <summary>
        /// Returns a list of the strings with any duplicates removed.
        /// </summary>
        /// <returns></returns>
        public StringList ToUnique()
        {
            StringList sl = new StringList();
            sl.AddUnique(this);
            return sl;
        }

        /// <summary>
        /// Removes items from this list above the given count.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public int TrimToCount(int count)
        {
            int ret = 0;
            int cur = 0;
            int max = Count;
            // A count of zero or less removes every item. Removing from the end avoids shifting
            // elements.
            for (cur = max - 1; cur >= count; cur--)
            {
                RemoveAt(cur);
                ret++;
            }

            return ret;
        }

        /// <summary>
        /// Try to get the string at the given index, return
        /// a default if we are out of range.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="def"></param>
        /// <returns></returns>
        public string TryGetAt(int i, string def)
        {
            try
            {
                if (i < 0 || i >= Count)
                {
                    return def;
                }
                return this[i];
            }
            catch
            {
                return def;
            }
        }


        /// <summary>
        /// Compares strings based on length.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        int CompareStringLengths(string a, string b)
        {
            int aLen = 0;
            int bLen = 0;

            if (a != null)
                aLen = a.Length;
            if (b != null)
                bLen = b.Length;

            return aLen.CompareTo(bLen);
        }

        /// <summary>
        /// Sorts the strings based on length.
        /// </summary>
        public void SortOnLength()
        {
            // List.Sort is unstable, so strings of equal length may change their relative order.
            Sort(new Comparison<string>(CompareStringLengths));
        }


        /// <summary>
        /// Alphanumberic ordinal sort.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        int CompareStringOrdinal(string a, string b)
        {
            return string.CompareOrdinal(a, b);
        }

        /// <summary>
        /// Sorts the strings using an ordinal string compare, 
        /// case is significant.
        /// </summary>
        public void SortOrdinal()
        {
            Sort(new Comparison<string>(CompareStringOrdinal));
        }

        /// <summary>
        /// Alphanumberic ordinal sort. Ignores case.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        int CompareStringOrdinalIgnoreCase(string a, string b)
        {
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sorts with the default alphanumberic sort ordinal string compare,
        /// case isn't significant.
        /// </summary>
        public void SortOrdinalIgnoreCase()
        {
            Sort(new Comparison<string>(CompareStringOrdinalIgnoreCase));
        }

        /// <summary>
        /// Clones a list
        /// </summary>
        /// <returns></returns>
        public StringList Clone()
        {
            // The copy drops null and empty entries and resets Delimiters to the newline default.
            StringList sl = new StringList(this);
            return sl;
        }
        #region LOADING

        /// <summary>
        /// Load the given string delimited by the given string
        /// </summary>
        /// <param name="path">The string containing delimited values to load</param>
        /// <param name="dels">The string each value is delimited by</param>
        public void Load(string path, string dels)
        {
            Load(path, dels.ToCharArray());
        }

        /// <summary>
        /// Load the given string delimited by any of the given delimiters.
        /// </summary>
        /// <param name="path">The string containing delimited values to load</param>
        /// <param name="dels">The delimitters</param>
        public void Load(string path, char[] dels)
        {
            this.Clear();
            if (string.IsNullOrEmpty(path))
                return;
            char delimiter = (char)0;

            if (dels[0] == 'K')
            {
                // Semi-colon must be escaped with \
                path = path.Replace("\\;", ":::::");
                string[] elemArray = path.Split(new string[] { ";" }, StringSplitOptions.None);
                foreach (string elem in elemArray)
                {
                    string t = elem.Trim();
                    t = t.Replace(":::::", ";");
                    if (!string.IsNullOrEmpty(t))
                        this.Add(t);
                }
                return;
            }

            if (dels[0] == 'A')
            {
                // Values are separated by tabs; an empty value
                // before a tab is stored as "\t".
                StringBuilder sb = new StringBuilder();
                using (StringReader sreader = new StringReader(path))
                {
                    int next;
                    while ((next = sreader.Read()) != -1)
                    {
                        if (next == 9)
                        {
                            // tab
                            if (sb.Length == 0)
                            {
                                this.Add("\t");
                            }
                            else
                            {
                                this.Add(sb.ToString());
                            }
                            sb = new StringBuilder();
                        }
                        else
                        {
                            // all other characters
                            sb.Append((char)next);
                        }
                    }
                    // Only a final value longer than one character is trimmed at the end, which
                    // drops a trailing newline; "ab\r\n" gives "ab".
                    if (sb.Length > 1)
                    {
                        Add(sb.ToString().TrimEnd());
                    }
                    else
                    {
                        // an empty or single-character last value is added as it is
                        Add(sb.ToString());
                    }
                }
                return;
            }

            #region Schemalex

            // ':' delimits items; "\:" escapes a colon and allows for the inclusion of colons in the strings.
            if (dels[0] == 'L')
            {
                // Colon must be escaped with "\:"
                path = path.Replace("\\:", ";;;;;");
                string[] elemArray = path.Split(new string[] { ":" }, StringSplitOptions.None);
                foreach (string elem in elemArray)
                {
                    string t = elem.Trim();
                    t = t.Replace(";;;;;", ":");
                    if (!string.IsNullOrEmpty(t))
                        this.Add(t);
                }
                return;
            }

            #endregion


            if (dels[0] == 'P')
            {
                // Delimiters are || 
                path = path.Replace("||", ":::::");
                string[] elemArray = path.Split(new string[] { ":::::" }, StringSplitOptions.None);
                foreach (string elem in elemArray)
                {
                    string t = elem.Trim();
                    // Unlike most formats, empty items are kept here, so "a||||b" gives "a", "",
                    // "b".
                    this.Add(t);
                }
                return;
            }

            // This branch, and C, V and Q below, fall through to the generic split at the end and
            // add a second copy of the items split on the code letter itself.
            if (dels[0] == 'N' || dels[0] == 'n')
            {
                // Delimiters are \n, \r, ; ("n" only)
                char ch;
                if (dels[0] == 'n')
                    ch = ';';
                else
                    ch = '\n';
                using (StringReader sreader = new StringReader(path))
                {
                    // read over all the delimiters
                    while (true)
                    {
                        int i = sreader.Peek();
                        // Returning here skips the generic split further down.
                        if (i == -1) return;  // seen everything
                        if (i == 10)
                        {
                            sreader.Read();
                        }
                        else if (i == ch)
                        {
                            sreader.Read();
                        }
                        else if (i == 13)
                        {
                            sreader.Read();
                            i = sreader.Peek();
                            if (i == 10)
                                sreader.Read();
                        }
                        else
                        {
                            // get the content of each line
                            StringBuilder stre = new StringBuilder();
                            while (i != -1 && i != ch && i != 13 && i != 10)
                            {
                                stre.Append((char)sreader.Read());
                                i = sreader.Peek();
                            }
                            string s = stre.ToString();
                            if (!string.IsNullOrEmpty(s))
                                Add(s);
                        }

                    }
                }
            }


            if (dels[0] == 'C')
            {
                bool allowescape = false;

                // Double-quoted strings are read as single items, without escapes;
                // the text between quoted strings is trimmed and added as one item.
                using (StringReader sreader = new StringReader(path))
                {
                    // read over all the delimiters
                    while (true)
                    {
                        int i = sreader.Peek();
                        if (i == -1) return;  // seen everything
                        if (i == '\"')
                        {
                            string s = ReadString(sreader, '\"', allowescape);
                            Add(s);
                        }
                        else
                        {
                            // get the unquoted value
                            StringBuilder stre = new StringBuilder();
                            while (i != -1 && i != '\"')
                            {
                                stre.Append((char)sreader.Read());
                                i = sreader.Peek();
                            }
                            string s = stre.ToString();
                            s = s.Trim();
                            if (!string.IsNullOrEmpty(s))
                                Add(s);
                        }

                    }
                }
            }


            // Quoted items are added as they are, including empty ones; unquoted items end at
            // whitespace, or at ',' for T.
            if ((dels[0] == 'S') || (dels[0] == 'T'))
            {
                // Items are delimited by whitespace (and commas with 'T').
                // Items may be enclosed in double or single quotes; inside quotes '\' escapes the next character.

                if (dels[0] == 'T')
                    delimiter = ',';

                // Always true within this branch, so backslash escapes always apply inside quotes.
                bool allowescape = (dels[0] != 'C') ? true : false;

                using (StringReader sreader = new StringReader(path))
                {
                    int i;
                    // read over all the delimiters
                    while ((i = sreader.Peek()) != -1)
                    {
                        if (char.IsWhiteSpace((char)i) || i == delimiter)
                        {
                            sreader.Read();
                            continue;
                        }
                        if (i == -1)
                            return;  // seen everything
                        if (i == '\"')
                        {
                            string s = ReadString(sreader, '\"', allowescape);
                            Add(s);
                        }
                        else if (i == '\'')
                        {
                            string s = ReadString(sreader, '\'', allowescape);
                            Add(s);
                        }
                        else
                        {
                            // get the unquoted value
                            StringBuilder stre = new StringBuilder();
                            while (i != -1 && i != delimiter && !char.IsWhiteSpace((char)i))
                            {
                                stre.Append((char)sreader.Read());
                                i = sreader.Peek();
                            }
                            string s = stre.ToString();
                            s = s.Trim();
                            if (!string.IsNullOrEmpty(s))
                                Add(s);
                        }

                    }
                }
            }


            if (dels[0] == 'V')
            {
                // Comma-delimited; values containing commas must be surrounded by double quotes.
                // The list is padded with empty strings to at least 12 items.
                using (StringReader sreader = new StringReader(path))
                {
                    // read over all the delimiters
                    while (true)
                    {
                        int i = sreader.Peek();
                        if (i == -1)
                        {
                            // Pads to 12 items, so short input still gives fixed indices; longer
                            // input is not truncated.
                            while (Count < 12)
                                Add(string.Empty);
                            return;  // seen everything
                        }
                        if (i == ',')
                        {
                            sreader.Read();
                            // Only a ",," pair adds an empty item; a leading comma adds none.
                            if (sreader.Peek() == ',')
                            {
                                Add(string.Empty);
                            }
                        }
                        else if (i == '\"')
                        {
                            string s = ReadString(sreader, '\"', false);
                            Add(s);
                        }
                        else
                        {
                            // get the unquoted value
                            StringBuilder stre = new StringBuilder();
                            while (i != -1 && i != ',')
                            {
                                stre.Append((char)sreader.Read());
                                i = sreader.Peek();
                            }
                            string s = stre.ToString();
                            s = s.Trim();
                            if (!string.IsNullOrEmpty(s))
                                Add(s);
                        }

                    }
                }
            }


            if (dels[0] == 'Q')
            {
                // Looks for space- or comma-delimited strings; items containing spaces are 
                // surrounded with [ ].
                bool sawOpenBrace = false;

                // strip off the outer '[' and ']' if there
                if (path[0] == '[')
                {
                    sawOpenBrace = true;
                    path = path.Substring(1, path.Length - 1);
                }
                if (path[path.Length - 1] == ']')
                {
                    path = path.Substring(0, path.Length - 1);
                }

                using (StringReader sreader = new StringReader(path))
                {
                    int depth = 0;

                    if (sawOpenBrace)
                    {
                        StringBuilder stre = new StringBuilder();
                        while (sreader.Peek() != -1 && !char.IsWhiteSpace((char)sreader.Peek()))
                            stre.Append((char)sreader.Read());
                        string s = stre.ToString();
                        s = s.Trim();
                        if (!string.IsNullOrEmpty(s))
                            Add(s);
                    }

                    // remove (possibly repeated) whitespace:

                    while (sreader.Peek() != -1 && char.IsWhiteSpace((char)sreader.Peek()))
                    {
                        sreader.Read();
                    }

                    // read over all the delimiters
                    StringBuilder value = new StringBuilder();
                    while (true)
                    {
                        int i = sreader.Peek();
                        if (i == -1) // seen everything
                        {
                            string s = value.ToString();
                            s = s.Trim();
                            if (!string.IsNullOrEmpty(s))
                                Add(s);
                            return;
                        }
                        if (i == '[')
                        {
                            depth++;
                            value.Append((char)sreader.Read());
                            i = sreader.Peek();
                        }
                        else if (i == ']')
                        {
                            depth--;
                            value.Append((char)sreader.Read());
                            i = sreader.Peek();
                        }
                        else if (i == ',' || i == ' ')
                        {
                            // A delimiter inside brackets is part of the item, so "[a [b c], d]"
                            // gives "a", "[b c]", "d".
                            if (depth > 0)
                            {
                                value.Append((char)sreader.Read());
                                i = sreader.Peek();
                            }
                            else
                            {
                                sreader.Read();
                                i = sreader.Peek();
                                string s = value.ToString();
                                s = s.Trim();
                                if (!string.IsNullOrEmpty(s))
                                    Add(s);
                                value = new StringBuilder();
                                // remove (possibly repeated) whitespace:
                                while (i != -1 && char.IsWhiteSpace((char)i))
                                {
                                    sreader.Read();
                                    i = sreader.Peek();
                                }
                            }
                        }
                        else
                        {
                            value.Append((char)sreader.Read());
                            i = sreader.Peek();
                        }
                    }
                }
            }

            // split the string
            if (dels[0] != 'S' && dels[0] != 'T')
            {
                // The delimiter array is cloned so Split cannot affect the stored Delimiters.
                // Every item is trimmed, and empty items are kept.
                foreach (string elem in path.Split((char[])dels.Clone(), StringSplitOptions.None))
                {
                    string s = elem.Trim();
                    // indifferent about empty strings here
                    Add(s);
                }
            }
        }

        /// <summary>
        /// Loads the given string using the default delimiters, the ones
        /// passed into the CTOR.
        /// </summary>
        /// <param name="x"></param>
        public void Load(string x)
        {
            // Clears first so null input leaves an empty list.
            Clear();
            if (x != null)
                Load(x, mDelimiterArray);
        }


        /// <summary>
        /// Read a string enclosed from the given char, stop at the given char. Allow
        /// escape handling if allowEscape is true.
        /// </summary>
        /// <param name="sreader"></param>
        /// <param name="stop"></param>
        /// <param name="allowEscape"></param>
        /// <returns></returns>
        protected string ReadString(StringReader sreader, char stop, bool allowEscape)
        {
            StringBuilder builder = new StringBuilder();
            sreader.Read(); // remove the begin quote
            while (true)
            {
                int i = sreader.Read();
                if (i == -1 || i == stop)
                {
                    break;
                }
                if (allowEscape && i == '\\')
                {
                    i = sreader.Read();
                }

                builder.Append((char)i);
            }
            return builder.ToString();
        }
        #endregion
    }
}
