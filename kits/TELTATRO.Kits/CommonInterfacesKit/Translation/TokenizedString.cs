using System.Net;
using System.Text.RegularExpressions;
using TELTATRO.CommonInterfacesKit.Translation;

namespace TELTATRO.CommonInterfacesKit.Translation
{
    /// <summary>
    /// A translatable text: its markup (inline tags kept) and the text a translator reads.
    /// </summary>
    public partial interface ITokenizedString
    {
        string TaggedString { get; }
        string DisplayString { get; }
    }
}

namespace TELTATRO.TextUtilitiesKit
{
    public partial class TokenizedString : ITokenizedString
    {
        public string TaggedString { get; private set; }

        public string DisplayString { get; private set; }

        /// <summary>
        /// A text from markup: the display text is the markup without its tags, entities decoded.
        /// </summary>
        public static TokenizedString CreateFromTagged(string tagged)
        {
            tagged = tagged ?? string.Empty;
            return new TokenizedString { TaggedString = tagged, DisplayString = WebUtility.HtmlDecode(Regex.Replace(tagged, "<[^>]*>", string.Empty)) };
        }

        public override string ToString() => DisplayString;
    }
}
