using System;
using System.Globalization;
using System.Text;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The stored form of a format string (as a stylesheet or file keeps it): a backslash or
        /// quote gets a backslash before it; control characters and the non-breaking space and
        /// hyphen, which an editor shows like their breaking forms, become "\" + four hex digits.
        /// </summary>
        public static string TorbeTraFormatEscape(object format)
        {
            string text = Convert.ToString(format);
            if (text == null)
                return null;
            var escaped = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '\'' || c == '"')
                    escaped.Append('\\').Append(c);
                else if (c < ' ' || c == '\u00a0' || c == '\u2011')
                    escaped.Append('\\').Append(((int)c).ToString("x4"));
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }

        /// <summary>
        /// The format string a stored form stands for (TorbeTraFormatEscape undone).
        /// </summary>
        public static string TorbeTraFormatUnescape(object format)
        {
            string text = Convert.ToString(format);
            if (text == null)
                return null;
            var plain = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i == text.Length - 1)
                    plain.Append(text[i]);
                else if (i + 4 < text.Length && int.TryParse(text.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                {
                    plain.Append((char)code);
                    i += 4;
                }
                else
                    plain.Append(text[++i]);
            }
            return plain.ToString();
        }
    }
}
