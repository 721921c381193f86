// Stand-in for Aspose.Words (see Aspose.Words.csproj): field characters and tables.
using System.Collections.Generic;
using Aspose.Words;

namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        FieldNone = 0,
        FieldTOC,
        FieldIndex,
        FieldIndexEntry,
        FieldPageRef,
        FieldPage,
        FieldNumPages,
        FieldRef,
        FieldHyperlink,
        FieldDocVariable,
        FieldUnknown,
    }

    public abstract class FieldChar : Inline
    {
        protected FieldChar(Document doc, FieldType type) : base(doc)
        {
            FieldType = type;
        }

        public FieldType FieldType { get; internal set; }

        static readonly Dictionary<string, FieldType> Types = new Dictionary<string, FieldType>
        {
            { "TOC", FieldType.FieldTOC }, { "INDEX", FieldType.FieldIndex }, { "XE", FieldType.FieldIndexEntry },
            { "PAGEREF", FieldType.FieldPageRef }, { "PAGE", FieldType.FieldPage }, { "NUMPAGES", FieldType.FieldNumPages },
            { "REF", FieldType.FieldRef }, { "HYPERLINK", FieldType.FieldHyperlink }, { "DOCVARIABLE", FieldType.FieldDocVariable },
        };

        /// <summary>
        /// The type named by a field code's first word (" TOC \o" gives FieldTOC).
        /// </summary>
        internal static FieldType FromCode(string code)
        {
            // The first word ends only at a space, so a code such as "TOC\o" gives FieldUnknown
            // here, as does any of the many field types the library knows that this table leaves
            // out.
            string[] words = (code ?? string.Empty).Trim().Split(' ');
            return Types.TryGetValue(words[0].ToUpperInvariant(), out FieldType type) ? type : FieldType.FieldUnknown;
        }
    }

    public class FieldStart : FieldChar
    {
        internal FieldStart(Document doc, FieldType type) : base(doc, type) { }

        public override NodeType NodeType => NodeType.FieldStart;
    }

    public class FieldSeparator : FieldChar
    {
        internal FieldSeparator(Document doc, FieldType type) : base(doc, type) { }

        public override NodeType NodeType => NodeType.FieldSeparator;
    }

    public class FieldEnd : FieldChar
    {
        internal FieldEnd(Document doc, FieldType type) : base(doc, type) { }

        public override NodeType NodeType => NodeType.FieldEnd;
    }
}

namespace Aspose.Words.Tables
{
    public enum PreferredWidthType
    {
        Auto,
        Percent,
        Points,
    }

    public sealed class PreferredWidth
    {
        PreferredWidth(PreferredWidthType type, double value)
        {
            Type = type;
            Value = value;
        }

        public static readonly PreferredWidth Auto = new PreferredWidth(PreferredWidthType.Auto, 0);

        public PreferredWidthType Type { get; }

        public double Value { get; }

        public static PreferredWidth FromPoints(double points) => new PreferredWidth(PreferredWidthType.Points, points);

        public static PreferredWidth FromPercent(double percent) => new PreferredWidth(PreferredWidthType.Percent, percent);
    }

    public class CellFormat
    {
        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;

        /// <summary>
        /// The cell's width in points (its preferred width in points, or its grid column's).
        /// </summary>
        public double Width { get; set; }
    }

    public class Table : CompositeNode
    {
        internal Table(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Table;

        public RowCollection Rows => new RowCollection(this);

        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;

        public bool AllowAutoFit { get; set; } = true;

        /// <summary>
        /// The library lets callers set a built-in table style through this property; in this stub
        /// only internal code can set it.
        /// </summary>
        public StyleIdentifier StyleIdentifier { get; internal set; } = StyleIdentifier.TableNormal;

        internal DocumentFormat.OpenXml.OpenXmlElement Properties { get; set; }

        internal DocumentFormat.OpenXml.OpenXmlElement Grid { get; set; }
    }

    public class RowCollection : NodeCollection
    {
        internal RowCollection(Table table) : base(table, NodeType.Row, false) { }
    }

    public class CellCollection : NodeCollection
    {
        internal CellCollection(Row row) : base(row, NodeType.Cell, false) { }
    }

    public class Row : CompositeNode
    {
        internal Row(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Row;

        public CellCollection Cells => new CellCollection(this);

        internal DocumentFormat.OpenXml.OpenXmlElement Properties { get; set; }
    }

    public class Cell : CompositeNode
    {
        internal Cell(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Cell;

        public CellFormat CellFormat { get; } = new CellFormat();

        internal DocumentFormat.OpenXml.OpenXmlElement Properties { get; set; }
    }
}
