// Stand-in for Aspose.Words (see Aspose.Words.csproj): character and paragraph formatting and
// styles. A font holds the run's direct formatting; what it does not set comes from the
// document's defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Words
{
    public enum Underline
    {
        None,
        Single,
        Words,
        Double,
        Dotted,
        Thick,
        Dash,
        DotDash,
        DotDotDash,
        Wavy,
    }

    public enum TextEffect
    {
        None,
        LasVegasLights,
        BlinkingBackground,
        SparkleText,
        MarchingBlackAnts,
        MarchingRedAnts,
        Shimmer,
    }

    public enum LineStyle
    {
        None,
        Single,
        Thick,
        Double,
        Dot,
        DashLargeGap,
    }

    public enum StyleType
    {
        Paragraph,
        Character,
        Table,
        List,
    }

    public enum StyleIdentifier
    {
        User,
        Normal,
        Heading1,
        Heading2,
        Heading3,
        Title,
        Hyperlink,
        DefaultParagraphFont,
        TableNormal,
        TableGrid,
        LightShading,
        LightList,
        LightGrid,
        MediumShading1,
        MediumShading2,
        MediumList1,
        MediumList2,
        MediumGrid1,
        MediumGrid2,
        MediumGrid3,
        DarkList,
    }

    public class Border
    {
        public Color Color { get; set; } = Color.Empty;

        public double DistanceFromText { get; set; }

        public bool Shadow { get; set; }

        public double LineWidth { get; set; }

        public LineStyle LineStyle { get; set; }

        public bool IsVisible => LineStyle != LineStyle.None;

        public override bool Equals(object obj) => obj is Border b && b.Color == Color && b.DistanceFromText == DistanceFromText
            && b.Shadow == Shadow && b.LineWidth == LineWidth && b.LineStyle == LineStyle;

        public override int GetHashCode() => LineStyle.GetHashCode() ^ Color.GetHashCode();
    }

    public class Shading
    {
        public Color BackgroundPatternColor { get; set; } = Color.Empty;

        public override bool Equals(object obj) => obj is Shading s && s.BackgroundPatternColor == BackgroundPatternColor;

        public override int GetHashCode() => BackgroundPatternColor.GetHashCode();
    }

    public class ParagraphFormat
    {
        public bool Bidi { get; set; }
    }

    public class Style
    {
        internal Style(Document doc, string styleId, string name, StyleType type)
        {
            StyleId = styleId;
            Name = name;
            Type = type;
            Font = new Font(doc);
        }

        internal string StyleId { get; }

        /// <summary>
        /// Read-only in this stub; Aspose.Words lets callers set Name to rename the style.
        /// </summary>
        public string Name { get; }

        public StyleType Type { get; }

        /// <summary>
        /// Only the stub sets this; Aspose.Words lets callers set it to base the style on another
        /// one.
        /// </summary>
        public string BaseStyleName { get; internal set; } = string.Empty;

        public StyleIdentifier StyleIdentifier => Enum.TryParse(StyleId, out StyleIdentifier id) ? id : StyleIdentifier.User;

        public Font Font { get; }

        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
    }

    public class StyleCollection : IEnumerable<Style>
    {
        internal readonly List<Style> Items = new List<Style>();

        public IEnumerator<Style> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Character formatting: the values set on it, else the document's defaults.
    /// </summary>
    public class Font
    {
        readonly Document mDocument;

        /// <summary>
        /// The properties set directly, by name.
        /// </summary>
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal Font(Document doc)
        {
            mDocument = doc;
        }

        T Get<T>(string name, T fallback)
        {
            if (Values.TryGetValue(name, out object value))
            {
                return (T)value;
            }

            Font defaults = mDocument?.DefaultFont;
            return defaults != null && defaults != this && defaults.Values.TryGetValue(name, out value) ? (T)value : fallback;
        }

        void Set(string name, object value) => Values[name] = value;

        internal bool IsSet(string name) => Values.ContainsKey(name);

        public bool AllCaps { get => Get(nameof(AllCaps), false); set => Set(nameof(AllCaps), value); }
        public bool Bidi { get => Get(nameof(Bidi), false); set => Set(nameof(Bidi), value); }
        public bool Bold { get => Get(nameof(Bold), false); set => Set(nameof(Bold), value); }
        public bool BoldBi { get => Get(nameof(BoldBi), false); set => Set(nameof(BoldBi), value); }
        public bool ComplexScript { get => Get(nameof(ComplexScript), false); set => Set(nameof(ComplexScript), value); }
        public bool DoubleStrikeThrough { get => Get(nameof(DoubleStrikeThrough), false); set => Set(nameof(DoubleStrikeThrough), value); }
        public bool Emboss { get => Get(nameof(Emboss), false); set => Set(nameof(Emboss), value); }
        public bool Engrave { get => Get(nameof(Engrave), false); set => Set(nameof(Engrave), value); }
        public bool Hidden { get => Get(nameof(Hidden), false); set => Set(nameof(Hidden), value); }
        public bool Italic { get => Get(nameof(Italic), false); set => Set(nameof(Italic), value); }
        public bool ItalicBi { get => Get(nameof(ItalicBi), false); set => Set(nameof(ItalicBi), value); }
        public bool NoProofing { get => Get(nameof(NoProofing), false); set => Set(nameof(NoProofing), value); }
        public bool Outline { get => Get(nameof(Outline), false); set => Set(nameof(Outline), value); }
        public bool Shadow { get => Get(nameof(Shadow), false); set => Set(nameof(Shadow), value); }
        public bool SmallCaps { get => Get(nameof(SmallCaps), false); set => Set(nameof(SmallCaps), value); }
        public bool StrikeThrough { get => Get(nameof(StrikeThrough), false); set => Set(nameof(StrikeThrough), value); }
        public bool Subscript { get => Get(nameof(Subscript), false); set { Set(nameof(Subscript), value); if (value) Set(nameof(Superscript), false); } }
        public bool Superscript { get => Get(nameof(Superscript), false); set { Set(nameof(Superscript), value); if (value) Set(nameof(Subscript), false); } }
        public double Kerning { get => Get(nameof(Kerning), 0.0); set => Set(nameof(Kerning), value); }
        public double Position { get => Get(nameof(Position), 0.0); set => Set(nameof(Position), value); }
        public double Size { get => Get(nameof(Size), 10.0); set => Set(nameof(Size), value); }
        public double SizeBi { get => Get(nameof(SizeBi), 10.0); set => Set(nameof(SizeBi), value); }
        public double Spacing { get => Get(nameof(Spacing), 0.0); set => Set(nameof(Spacing), value); }
        public int Scaling { get => Get(nameof(Scaling), 100); set => Set(nameof(Scaling), value); }
        public int LocaleId { get => Get(nameof(LocaleId), 1033); set => Set(nameof(LocaleId), value); }
        public int LocaleIdBi { get => Get(nameof(LocaleIdBi), LocaleId); set => Set(nameof(LocaleIdBi), value); }
        public int LocaleIdFarEast { get => Get(nameof(LocaleIdFarEast), LocaleId); set => Set(nameof(LocaleIdFarEast), value); }
        public string Name { get => Get(nameof(Name), string.Empty); set => Set(nameof(Name), value); }
        public string NameAscii { get => Get(nameof(NameAscii), Name); set => Set(nameof(NameAscii), value); }
        public string NameBi { get => Get(nameof(NameBi), Name); set => Set(nameof(NameBi), value); }
        public string NameFarEast { get => Get(nameof(NameFarEast), Name); set => Set(nameof(NameFarEast), value); }
        public string NameOther { get => Get(nameof(NameOther), Name); set => Set(nameof(NameOther), value); }
        public Color Color { get => Get(nameof(Color), Color.Empty); set => Set(nameof(Color), value); }
        public Color HighlightColor { get => Get(nameof(HighlightColor), Color.Empty); set => Set(nameof(HighlightColor), value); }
        public Color UnderlineColor { get => Get(nameof(UnderlineColor), Color.Empty); set => Set(nameof(UnderlineColor), value); }
        public Underline Underline { get => Get(nameof(Underline), Underline.None); set => Set(nameof(Underline), value); }
        public TextEffect TextEffect { get => Get(nameof(TextEffect), TextEffect.None); set => Set(nameof(TextEffect), value); }

        public Border Border
        {
            get
            {
                if (!Values.ContainsKey(nameof(Border)))
                {
                    Values[nameof(Border)] = new Border();
                }

                return (Border)Values[nameof(Border)];
            }
        }

        public Shading Shading
        {
            get
            {
                if (!Values.ContainsKey(nameof(Shading)))
                {
                    Values[nameof(Shading)] = new Shading();
                }

                return (Shading)Values[nameof(Shading)];
            }
        }

        /// <summary>
        /// The character style (the default paragraph font when none is set).
        /// </summary>
        public Style Style
        {
            get => Get<Style>(nameof(Style), null) ?? mDocument?.DefaultCharacterStyle;
            set => Set(nameof(Style), value);
        }

        /// <summary>
        /// Read-only in this stub; in Aspose.Words the font's style can also be set through its
        /// identifier.
        /// </summary>
        public StyleIdentifier StyleIdentifier => Style?.StyleIdentifier ?? StyleIdentifier.DefaultParagraphFont;

        /// <summary>
        /// Read-only in this stub; in Aspose.Words setting a style name applies that style to the
        /// font.
        /// </summary>
        public string StyleName => Style?.Name ?? string.Empty;
    }
}
