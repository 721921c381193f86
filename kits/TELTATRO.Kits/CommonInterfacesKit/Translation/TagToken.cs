using System.Text.RegularExpressions;
using TELTATRO.CommonInterfacesKit.Translation;

namespace TELTATRO.CommonInterfacesKit.Translation
{
    /// <summary>
    /// The kind of an inline tag in a translatable text.
    /// </summary>
    public enum TagType
    {
        Open,
        Close,
        Standalone,
        Atomic,
    }

    /// <summary>
    /// An inline tag of a translatable text: its markup, where it stands and which tag it pairs with.
    /// </summary>
    public interface ITagToken
    {
        /// <summary>
        /// The position of the tag's marker in the text.
        /// </summary>
        int Location { get; set; }

        TagType Type { get; }

        /// <summary>
        /// The tag's markup ("&lt;span rid=\"1\"&gt;", "&lt;/span&gt;", "&lt;tab /&gt;").
        /// </summary>
        string Content { get; }

        /// <summary>
        /// The element name ("span").
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The id shared by an open tag and its close tag.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// The tag's ctype attribute (what it stands for, "field"), or null.
        /// </summary>
        string Ctype { get; }

        /// <summary>
        /// Whether the other tag is this tag's open or close partner.
        /// </summary>
        bool IsPartnerOf(ITagToken other);
    }
}

namespace TELTATRO.TextUtilitiesKit
{
    public class TagToken : ITagToken
    {
        /// <summary>
        /// Close tags made before their text is known stand above this location.
        /// </summary>
        public const int CloseLocationOffset = 1000000000;

        static readonly Regex NameFinder = new Regex(@"^</?\s*([^\s/>]+)");

        static readonly Regex CtypeFinder = new Regex("ctype=\"([^\"]*)\"");

        public TagToken(int location, string content, TagType type, int id)
        {
            Location = location;
            Content = content;
            Type = type;
            ID = id;
        }

        public int Location { get; set; }

        public TagType Type { get; }

        public string Content { get; }

        public int ID { get; }

        public string Name => NameFinder.Match(Content ?? string.Empty).Groups[1].Value;

        public string Ctype
        {
            get
            {
                Match match = CtypeFinder.Match(Content ?? string.Empty);
                return match.Success ? match.Groups[1].Value : null;
            }
        }

        /// <summary>
        /// The close tag for an open tag ("&lt;span style=..&gt;" gives "&lt;/span&gt;"), placed above
        /// <see cref="CloseLocationOffset"/> until the caller knows where it ends.
        /// </summary>
        public static ITagToken CreateBalancedToken(ITagToken open)
        {
            return new TagToken(CloseLocationOffset + open.Location + 1, "</" + open.Name + ">", TagType.Close, open.ID);
        }

        public bool IsPartnerOf(ITagToken other)
        {
            return other != null && other != this && other.ID == ID && other.Name == Name
                && ((Type == TagType.Open && other.Type == TagType.Close) || (Type == TagType.Close && other.Type == TagType.Open));
        }

        public override string ToString() => Content;
    }

    /// <summary>
    /// The characters that stand for tags in the text of a tokenized string: each marker takes the
    /// place of the next tag in the string's tag list.
    /// </summary>
    public static class TagHelpers
    {
        public const string StartMarker = "\uE001";

        public const string EndMarker = "\uE002";

        public const string AtomicMarker = "\uE003";

        public static bool IsMarker(char c) => c >= '\uE001' && c <= '\uE003';
    }
}
