using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// A stylesheet as a list of items (comments, rule sets, other statements) that can be read
    /// from a file, changed and written back.
    /// </summary>
    public partial class CssStylesheet
    {
        public IUrl SourceUrl { get; set; }

        public List<CssItem> Items { get; } = new List<CssItem>();

        public ExecContext ExecContext { get; set; } = new ExecContext(TextWriter.Null, TextWriter.Null);

        /// <summary>
        /// Reads the stylesheet at the url; with append the items are added to those held,
        /// otherwise they replace them.
        /// </summary>
        public void Load(IUrl url, bool append)
        {
            string text = File.ReadAllText(url.ToFileSystemPath());
            if (!append)
                Items.Clear();
            Items.AddRange(CssParser.Parse(text));
            SourceUrl = url;
        }

        /// <summary>
        /// Load, with a failure kept in ExecContext.LastException instead of thrown.
        /// </summary>
        public bool TryLoad(IUrl url)
        {
            try
            {
                Load(url, false);
                return true;
            }
            catch (Exception e)
            {
                ExecContext.LastException = e;
                return false;
            }
        }

        public void LoadFromString(string text)
        {
            Items.Clear();
            Items.AddRange(CssParser.Parse(text));
        }

        /// <summary>
        /// The stylesheet's text: its items, one after another.
        /// </summary>
        public string ToCssString()
        {
            var text = new StringBuilder();
            foreach (var item in Items)
                text.Append(item.ToCssString()).Append("\n\n");
            return text.ToString();
        }

        /// <summary>
        /// The stylesheet as the UTF-8 bytes of the file at the url (the url names the file; with
        /// relative links the stylesheet's own links would be rebased to it).
        /// </summary>
        public MemoryStream SaveToMemory(IUrl url, bool relativeLinks)
        {
            var stream = new MemoryStream();
            var bytes = new UTF8Encoding(false).GetBytes(ToCssString());
            stream.Write(bytes, 0, bytes.Length);
            return stream;
        }
    }

    /// <summary>
    /// Reads stylesheet text into items.
    /// </summary>
    public static class CssParser
    {
        public static List<CssItem> Parse(string text)
        {
            var items = new List<CssItem>();
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                    continue;
                }
                int end = CommentEnd(text, i);
                if (end > i)
                {
                    items.Add(new CssCommentItem { Source = text.Substring(i, end - i) });
                    i = end;
                    continue;
                }
                int open = IndexOutsideComments(text, '{', i);
                int semicolon = IndexOutsideComments(text, ';', i);
                if (text[i] == '@' && semicolon >= 0 && (open < 0 || semicolon < open))
                {
                    items.Add(new CssRawItem { Text = text.Substring(i, semicolon + 1 - i) });
                    i = semicolon + 1;
                    continue;
                }
                if (open < 0)
                    break;
                int close = MatchingBrace(text, open);
                string prelude = StripComments(text.Substring(i, open - i)).Trim();
                string body = text.Substring(open + 1, close - open - 1);
                if (prelude.StartsWith("@"))
                    items.Add(new CssRawItem { Text = text.Substring(i, close + 1 - i) });
                else
                {
                    var rule = new CssRulesetItem { SelectorString = string.Join(", ", prelude.Split(',')).Replace("  ", " ").Trim() };
                    foreach (string declaration in StripComments(body).Split(';'))
                    {
                        int colon = declaration.IndexOf(':');
                        if (colon > 0)
                            rule.Declarations.Add(new KeyValuePair<string, string>(declaration.Substring(0, colon).Trim().ToLowerInvariant(), declaration.Substring(colon + 1).Trim()));
                    }
                    items.Add(rule);
                }
                i = Math.Min(close + 1, text.Length);
            }
            return items;
        }

        private static int IndexOutsideComments(string text, char c, int start)
        {
            for (int i = start; i < text.Length; i++)
            {
                int end = CommentEnd(text, i);
                if (end > i)
                    i = end - 1;
                else if (text[i] == c)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Where the comment that starts at i ends (past its "*/", or the end of an unclosed
        /// one); i when no comment starts there.
        /// </summary>
        private static int CommentEnd(string text, int i)
        {
            if (string.CompareOrdinal(text, i, "/*", 0, 2) != 0)
                return i;
            int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
            return end < 0 ? text.Length : end + 2;
        }

        private static int MatchingBrace(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '{')
                    depth++;
                else if (text[i] == '}' && --depth == 0)
                    return i;
            }
            return text.Length - 1;
        }

        private static string StripComments(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                int end = CommentEnd(text, i);
                if (end > i)
                    i = end - 1;
                else
                    result.Append(text[i]);
            }
            return result.ToString();
        }
    }
}
