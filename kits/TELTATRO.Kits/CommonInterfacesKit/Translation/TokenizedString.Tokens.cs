using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TELTATRO.CommonInterfacesKit.Translation;

namespace TELTATRO.CommonInterfacesKit.Translation
{
    public partial interface ITokenizedString
    {
        /// <summary>
        /// The inline tags, in the order of their markers in the text.
        /// </summary>
        IList<ITagToken> Tags { get; }

        /// <summary>
        /// The string without white space at its ends (tags kept).
        /// </summary>
        ITokenizedString Trim();
    }
}

namespace TELTATRO.TextUtilitiesKit
{
    public partial class TokenizedString
    {
        public static readonly TokenizedString Empty = new TokenizedString(string.Empty);

        private TokenizedString()
        {
            Tags = new List<ITagToken>();
        }

        /// <summary>
        /// A text with tag markers (<see cref="TagHelpers"/>) and no tags: the markers are dropped.
        /// </summary>
        public TokenizedString(string markedText)
            : this(markedText, new List<ITagToken>())
        {
        }

        /// <summary>
        /// A text whose markers (<see cref="TagHelpers"/>) stand, in order, for the given tags.
        /// </summary>
        public TokenizedString(string markedText, List<ITagToken> tags)
        {
            MarkedText = markedText ?? string.Empty;
            Tags = new List<ITagToken>(tags ?? new List<ITagToken>());
            var tagged = new StringBuilder();
            var display = new StringBuilder();
            int next = 0;
            foreach (char c in MarkedText)
            {
                if (TagHelpers.IsMarker(c))
                {
                    if (next < Tags.Count)
                    {
                        tagged.Append(Tags[next++].Content);
                    }
                }
                else
                {
                    tagged.Append(c == '&' ? "&amp;" : c == '<' ? "&lt;" : c == '>' ? "&gt;" : c.ToString());
                    display.Append(c);
                }
            }

            TaggedString = tagged.ToString();
            DisplayString = display.ToString();
        }

        public IList<ITagToken> Tags { get; private set; }

        /// <summary>
        /// The text with a marker where each tag stands.
        /// </summary>
        public string MarkedText { get; private set; }

        public ITokenizedString Trim()
        {
            return new TokenizedString(MarkedText.Trim(), new List<ITagToken>(Tags));
        }

        static readonly Regex TagFinder = new Regex("<[^>]+>");

        /// <summary>
        /// The tags of a markup text, each at its position in it: an open tag and its close share
        /// an id ("a &lt;b&gt;c&lt;/b&gt;" gives an open b at 2 and a close b at 6).
        /// </summary>
        public static List<ITagToken> TagsOf(string tagged)
        {
            var tags = new List<ITagToken>();
            var open = new List<ITagToken>();
            int id = 1;
            foreach (Match match in TagFinder.Matches(tagged ?? string.Empty))
            {
                string content = match.Value;
                if (content.StartsWith("</"))
                {
                    var close = new TagToken(match.Index, content, TagType.Close, 0);
                    ITagToken partner = open.LastOrDefault(o => o.Name == close.Name);
                    open.Remove(partner);
                    tags.Add(new TagToken(match.Index, content, TagType.Close, partner?.ID ?? id++));
                }
                else
                {
                    var tag = new TagToken(match.Index, content, content.EndsWith("/>") ? TagType.Standalone : TagType.Open, id++);
                    if (tag.Type == TagType.Open)
                    {
                        open.Add(tag);
                    }

                    tags.Add(tag);
                }
            }

            return tags;
        }
    }
}
