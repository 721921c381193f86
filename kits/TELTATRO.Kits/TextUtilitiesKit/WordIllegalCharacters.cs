using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using TELTATRO.CommonInterfacesKit.Translation;

namespace TELTATRO.TextUtilitiesKit
{
    /// <summary>
    /// Characters of a Word run that XML cannot carry (control characters other than tab, line feed
    /// and carriage return): they travel as standalone &lt;illegalchar code="N"/&gt; tags.
    /// </summary>
    public static class WordIllegalCharacters
    {
        const string TagName = "illegalchar";

        static readonly Regex TagFinder = new Regex("<" + TagName + " code=\"([0-9]+)\"\\s*/>");

        static readonly Regex EncodedTagFinder = new Regex("&lt;" + TagName + " code=\"([0-9]+)\"\\s*/&gt;");

        static bool IsIllegal(char c) => c < ' ' && c != '\t' && c != '\n' && c != '\r';

        /// <summary>
        /// The text with each illegal character replaced by an atomic marker, and a tag for it added
        /// to <paramref name="tokens"/>; <paramref name="location"/> is where the text will stand.
        /// </summary>
        public static string TagIllegalChars(string text, int location, List<ITagToken> tokens, ref int id)
        {
            var result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (IsIllegal(c))
                {
                    tokens.Add(new TagToken(location + result.Length, "<" + TagName + " code=\"" + ((int)c).ToString(CultureInfo.InvariantCulture) + "\"/>", TagType.Standalone, id++));
                    result.Append(TagHelpers.AtomicMarker);
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        public static bool IsIllegalCharTag(ITagToken token)
        {
            return token != null && token.Name == TagName;
        }

        /// <summary>
        /// The illegal-character tags escaped as XML text, so that decoding the text gives the tags.
        /// </summary>
        public static string XmlEncodeIllegalCharTags(string text)
        {
            return TagFinder.Replace(text ?? string.Empty, m => m.Value.Replace("<", "&lt;").Replace(">", "&gt;"));
        }

        /// <summary>
        /// The characters back in place of their tags (plain or escaped).
        /// </summary>
        public static string UntagIllegalChars(string text)
        {
            text = EncodedTagFinder.Replace(text ?? string.Empty, m => ((char)int.Parse(m.Groups[1].Value)).ToString());
            return TagFinder.Replace(text, m => ((char)int.Parse(m.Groups[1].Value)).ToString());
        }
    }
}
