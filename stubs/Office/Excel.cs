// Stand-in for Microsoft.Office.Interop.Excel: an "Excel program" that opens workbooks (through
// the Aspose.Cells stand-in), lists their sheets, tables and table styles and cell number
// formats, and saves them as XML Spreadsheet 2003. Workbooks read here have no charts, shapes
// or pivot tables. Values Excel gives as Variants are dynamic, DBNull where Excel has none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using A = Aspose.Cells;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
        xlXMLSpreadsheet = 46
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlDot = -4118,
        xlDouble = -4119,
        xlSlantDashDot = 13,
        xlLineStyleNone = -4142
    }

    public enum XlBorderWeight
    {
        xlHairline = 1,
        xlThin = 2,
        xlMedium = -4138,
        xlThick = 4
    }

    public enum XlUnderlineStyle
    {
        xlUnderlineStyleNone = -4142,
        xlUnderlineStyleSingle = 2,
        xlUnderlineStyleDouble = -4119
    }

    public enum XlListObjectSourceType
    {
        xlSrcExternal = 0,
        xlSrcRange = 1,
        xlSrcXml = 2,
        xlSrcQuery = 3
    }

    public enum XlTableStyleElementType
    {
        xlWholeTable = 0,
        xlHeaderRow = 1,
        xlTotalRow = 2,
        xlGrandTotalRow = 2,
        xlFirstColumn = 3,
        xlLastColumn = 4,
        xlGrandTotalColumn = 4,
        xlRowStripe1 = 5,
        xlRowStripe2 = 6,
        xlColumnStripe1 = 7,
        xlColumnStripe2 = 8,
        xlFirstHeaderCell = 9,
        xlLastHeaderCell = 10,
        xlFirstTotalCell = 11,
        xlLastTotalCell = 12
    }

    /// <summary>
    /// The Excel program. Its version is 16.0.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>
        /// This is fixed at "16.0", whereas Excel reports the version that is installed.
        /// </summary>
        public string Version => "16.0";

        /// <summary>
        /// This is fixed, as is the size below, whereas Excel gives the standard font set in its
        /// options.
        /// </summary>
        public string StandardFont => "Calibri";

        public double StandardFontSize => 11;

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook { get; internal set; }

        /// <summary>
        /// The worksheets of the active workbook.
        /// </summary>
        public IEnumerable Worksheets => ActiveWorkbook == null ? new object[0] : ActiveWorkbook.Sheets.Cast<object>().OfType<Worksheet>().ToArray();

        /// <summary>
        /// Closes the open workbooks without saving them.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Cast<Workbook>().ToList())
                workbook.Close(false);
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application mApplication;
        private readonly List<Workbook> mOpen = new List<Workbook>();

        internal Workbooks(Application application)
        {
            mApplication = application;
        }

        public int Count => mOpen.Count;

        /// <summary>
        /// UpdateLinks and ReadOnly are ignored here, though Excel honours them.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            var workbook = new Workbook(mApplication, Filename, this);
            mOpen.Add(workbook);
            mApplication.ActiveWorkbook = workbook;
            return workbook;
        }

        internal void Closed(Workbook workbook)
        {
            mOpen.Remove(workbook);
            if (mApplication.ActiveWorkbook == workbook)
                mApplication.ActiveWorkbook = mOpen.LastOrDefault();
        }

        public IEnumerator GetEnumerator() => mOpen.GetEnumerator();
    }

    public class Workbook
    {
        private readonly Workbooks mOwner;

        internal Workbook(Application application, string file, Workbooks owner)
        {
            Application = application;
            mOwner = owner;
            Book = new A.Workbook(file);
            Sheets = Book.Worksheets.Select(sheet => (object)new Worksheet(this, sheet)).ToArray();
        }

        internal A.Workbook Book { get; }

        public Application Application { get; }

        public IEnumerable Sheets { get; }

        /// <summary>
        /// Only Filename and FileFormat are read. xlXMLSpreadsheet saves SpreadsheetML, and every
        /// other value, even one that is not an XlFileFormat, saves Xlsx. Excel honours each format
        /// and also the password and access arguments.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            var format = FileFormat is XlFileFormat kind && kind == XlFileFormat.xlXMLSpreadsheet ? A.SaveFormat.SpreadsheetML : A.SaveFormat.Xlsx;
            Book.Save((string)Filename, format);
        }

        /// <summary>
        /// SaveChanges is ignored and nothing is saved, whereas Excel saves, discards or prompts
        /// according to it.
        /// </summary>
        public void Close(object SaveChanges = null)
        {
            mOwner.Closed(this);
        }
    }

    public interface _Worksheet
    {
        void Activate();
    }

    public class Worksheet : _Worksheet
    {
        private readonly A.Worksheet mSheet;

        internal Worksheet(Workbook parent, A.Worksheet sheet)
        {
            Parent = parent;
            mSheet = sheet;
        }

        public Workbook Parent { get; }

        public string Name => mSheet.Name;

        /// <summary>
        /// Makes the sheet's workbook the active one.
        /// </summary>
        public void Activate() => Parent.Application.ActiveWorkbook = Parent;

        /// <summary>
        /// The drawings of the sheet: none are read by the stand-in.
        /// </summary>
        public IEnumerable Shapes => new Shape[0];

        /// <summary>
        /// This is always empty, as is PivotTables below, whatever Index is; Excel returns the
        /// sheet's charts.
        /// </summary>
        public IEnumerable ChartObjects(object Index) => new ChartObject[0];

        public IEnumerable PivotTables(object Index) => new PivotTable[0];

        public IEnumerable ListObjects => mSheet.ListObjects.Select(table => new ListObject(this, table)).ToArray();

        /// <summary>
        /// The cells that hold something, each a one-cell range.
        /// </summary>
        public Range UsedRange => new Range(mSheet.Cells.Select(cell => new Range(cell)).ToList());
    }

    public class Range : IEnumerable
    {
        private static readonly Dictionary<int, string> BuiltInFormats = new Dictionary<int, string>
        {
            { 0, "General" }, { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" },
            { 11, "0.00E+00" }, { 12, "# ?/?" }, { 13, "# ??/??" }, { 14, "m/d/yyyy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" },
            { 17, "mmm-yy" }, { 18, "h:mm AM/PM" }, { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" },
            { 22, "m/d/yyyy h:mm" }, { 45, "mm:ss" }, { 46, "[h]:mm:ss" }, { 47, "mmss.0" }, { 48, "##0.0E+0" }, { 49, "@" }
        };

        private readonly A.Cell mCell;
        private readonly List<Range> mCells;

        internal Range(A.Cell cell)
        {
            mCell = cell;
        }

        internal Range(List<Range> cells)
        {
            mCells = cells;
        }

        public int Row => (mCell?.Row ?? mCells.FirstOrDefault()?.mCell.Row ?? 0) + 1;

        public int Column => (mCell?.Column ?? mCells.FirstOrDefault()?.mCell.Column ?? 0) + 1;

        /// <summary>
        /// The cell's number format code ("0.00", "General").
        /// </summary>
        public dynamic NumberFormat
        {
            get
            {
                // For a range of several cells this reads the first cell's format, where Excel
                // gives null if the formats differ.
                var style = (mCell ?? mCells.First().mCell).GetStyle();
                if (!string.IsNullOrEmpty(style.Custom))
                    return style.Custom;
                // A built-in id missing from the table reads "General": 14 gives "m/d/yyyy", but
                // 37 gives "General", whereas Excel gives each id its own code.
                return BuiltInFormats.TryGetValue(style.Number, out string code) ? code : "General";
            }
        }

        public IEnumerator GetEnumerator() => (mCells ?? new List<Range> { this }).GetEnumerator();
    }

    public class ListObject
    {
        private readonly A.Tables.ListObject mTable;

        internal ListObject(Worksheet sheet, A.Tables.ListObject table)
        {
            mTable = table;
            // A style name that is not among the workbook's own, such as a built-in one, gives a
            // null definition, so every element reads HasFormat false; Excel knows its built-in
            // styles.
            var definition = sheet.Parent.Book.Worksheets.TableStyles.FirstOrDefault(style => style.Name == table.TableStyleName);
            TableStyle = new TableStyle(sheet.Parent.Application, table.TableStyleName, definition);
        }

        public string Name => mTable.DisplayName;

        /// <summary>
        /// This is always xlSrcRange, whereas Excel reports where the table's data comes from.
        /// </summary>
        public XlListObjectSourceType SourceType => XlListObjectSourceType.xlSrcRange;

        public TableStyle TableStyle { get; }
    }

    public class PivotTable
    {
        public TableStyle TableStyle2 { get; set; }
    }

    /// <summary>
    /// A table style: the workbook's own definition, or (for Excel's built-in styles, which the
    /// stand-in does not know) one that formats nothing.
    /// </summary>
    public class TableStyle
    {
        internal TableStyle(Application application, string name, A.Tables.TableStyle definition)
        {
            Name = name;
            TableStyleElements = new TableStyleElements(application, definition);
        }

        public string Name { get; }

        public TableStyleElements TableStyleElements { get; }
    }

    public class TableStyleElements
    {
        private readonly Application mApplication;
        private readonly A.Tables.TableStyle mDefinition;

        internal TableStyleElements(Application application, A.Tables.TableStyle definition)
        {
            mApplication = application;
            mDefinition = definition;
        }

        public TableStyleElement this[XlTableStyleElementType type]
        {
            get
            {
                var element = mDefinition?.TableStyleElements[ToAspose(type)];
                return new TableStyleElement(mApplication, element?.GetElementStyle());
            }
        }

        private static A.Tables.TableStyleElementType ToAspose(XlTableStyleElementType type)
        {
            switch (type)
            {
                case XlTableStyleElementType.xlHeaderRow: return A.Tables.TableStyleElementType.HeaderRow;
                case XlTableStyleElementType.xlTotalRow: return A.Tables.TableStyleElementType.TotalRow;
                case XlTableStyleElementType.xlFirstColumn: return A.Tables.TableStyleElementType.FirstColumn;
                case XlTableStyleElementType.xlLastColumn: return A.Tables.TableStyleElementType.LastColumn;
                case XlTableStyleElementType.xlRowStripe1: return A.Tables.TableStyleElementType.FirstRowStripe;
                case XlTableStyleElementType.xlRowStripe2: return A.Tables.TableStyleElementType.SecondRowStripe;
                case XlTableStyleElementType.xlColumnStripe1: return A.Tables.TableStyleElementType.FirstColumnStripe;
                case XlTableStyleElementType.xlColumnStripe2: return A.Tables.TableStyleElementType.SecondColumnStripe;
                case XlTableStyleElementType.xlFirstHeaderCell: return A.Tables.TableStyleElementType.FirstHeaderCell;
                case XlTableStyleElementType.xlLastHeaderCell: return A.Tables.TableStyleElementType.LastHeaderCell;
                case XlTableStyleElementType.xlFirstTotalCell: return A.Tables.TableStyleElementType.FirstTotalCell;
                case XlTableStyleElementType.xlLastTotalCell: return A.Tables.TableStyleElementType.LastTotalCell;
                default: return A.Tables.TableStyleElementType.WholeTable;
            }
        }
    }

    public class TableStyleElement
    {
        internal TableStyleElement(Application application, A.Style style)
        {
            Application = application;
            HasFormat = style != null;
            Interior = new Interior(style);
            Font = new Font(style?.Font);
            Borders = new Borders(style);
        }

        public Application Application { get; }
        public bool HasFormat { get; }
        public Interior Interior { get; }
        public Font Font { get; }
        public Borders Borders { get; }
    }

    /// <summary>
    /// Colours are Excel's: blue, green and red in one number (0xBBGGRR).
    /// </summary>
    internal static class ExcelColor
    {
        public static object Of(System.Drawing.Color color)
        {
            if (color.A == 0)
                return DBNull.Value;
            return (double)(color.R | (color.G << 8) | (color.B << 16));
        }
    }

    public class Interior
    {
        internal Interior(A.Style style)
        {
            bool filled = style != null && style.Pattern != A.BackgroundType.None;
            // Any fill reports Pattern 1 (solid) and zero tints, whereas Excel reports the pattern
            // and tints that are set.
            Pattern = filled ? (object)1 : DBNull.Value;
            Color = filled ? ExcelColor.Of(style.BackgroundColor) : DBNull.Value;
            PatternColor = filled ? ExcelColor.Of(style.ForegroundColor) : DBNull.Value;
            TintAndShade = filled ? (object)0.0 : DBNull.Value;
            PatternTintAndShade = filled ? (object)0.0 : DBNull.Value;
        }

        public dynamic Pattern { get; }
        public dynamic Color { get; }
        public dynamic PatternColor { get; }
        public dynamic TintAndShade { get; }
        public dynamic PatternTintAndShade { get; }
    }

    public class Font
    {
        internal Font(A.Font font)
        {
            Italic = font == null ? DBNull.Value : (object)font.IsItalic;
            Bold = font == null ? DBNull.Value : (object)font.IsBold;
            Strikethrough = font == null ? DBNull.Value : (object)font.IsStrikeout;
            // Every underline kind other than none reads as single, whereas Excel tells double
            // underlines apart.
            Underline = font == null ? DBNull.Value : (object)(font.Underline == A.FontUnderlineType.None ? XlUnderlineStyle.xlUnderlineStyleNone : XlUnderlineStyle.xlUnderlineStyleSingle);
            Name = font == null ? DBNull.Value : (object)font.Name;
            Size = font == null ? DBNull.Value : (object)font.Size;
            Color = font == null ? DBNull.Value : ExcelColor.Of(font.Color);
            Superscript = font == null ? DBNull.Value : (object)font.IsSuperscript;
            Subscript = font == null ? DBNull.Value : (object)font.IsSubscript;
        }

        public dynamic Italic { get; }
        public dynamic Bold { get; }
        public dynamic Strikethrough { get; }
        public dynamic Underline { get; }
        public dynamic Name { get; }
        public dynamic Size { get; }
        public dynamic Color { get; }
        public dynamic Superscript { get; }
        public dynamic Subscript { get; }
    }

    public class Borders
    {
        private readonly A.Style mStyle;

        internal Borders(A.Style style)
        {
            mStyle = style;
        }

        public Border this[XlBordersIndex index]
        {
            get
            {
                if (mStyle == null)
                    return new Border(null);
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: return new Border(mStyle.Borders[A.BorderType.LeftBorder]);
                    case XlBordersIndex.xlEdgeTop: return new Border(mStyle.Borders[A.BorderType.TopBorder]);
                    case XlBordersIndex.xlEdgeBottom: return new Border(mStyle.Borders[A.BorderType.BottomBorder]);
                    case XlBordersIndex.xlEdgeRight: return new Border(mStyle.Borders[A.BorderType.RightBorder]);
                    case XlBordersIndex.xlInsideVertical: return new Border(mStyle.Borders[A.BorderType.Vertical]);
                    case XlBordersIndex.xlInsideHorizontal: return new Border(mStyle.Borders[A.BorderType.Horizontal]);
                    case XlBordersIndex.xlDiagonalDown: return new Border(mStyle.Borders[A.BorderType.DiagonalDown]);
                    default: return new Border(mStyle.Borders[A.BorderType.DiagonalUp]);
                }
            }
        }
    }

    public class Border
    {
        internal Border(A.Border border)
        {
            bool drawn = border != null && border.LineStyle != A.CellBorderType.None;
            LineStyle = drawn ? (object)(int)ToExcel(border.LineStyle) : (object)(int)XlLineStyle.xlLineStyleNone;
            Color = drawn ? ExcelColor.Of(border.Color) : DBNull.Value;
            ThemeColor = DBNull.Value;
            TintAndShade = drawn ? (object)0.0 : DBNull.Value;
            // Thick gives xlThick, line styles named "Medium…" give xlMedium, and all others give
            // xlThin, so a hair border reads as thin and dotted, where Excel reports a continuous
            // hairline.
            Weight = drawn ? (object)(int)(border.LineStyle == A.CellBorderType.Thick ? XlBorderWeight.xlThick : border.LineStyle.ToString().StartsWith("Medium") ? XlBorderWeight.xlMedium : XlBorderWeight.xlThin) : DBNull.Value;
        }

        public dynamic LineStyle { get; }
        public dynamic Color { get; }
        public dynamic ThemeColor { get; }
        public dynamic TintAndShade { get; }
        public dynamic Weight { get; }

        private static XlLineStyle ToExcel(A.CellBorderType type)
        {
            switch (type)
            {
                case A.CellBorderType.Double: return XlLineStyle.xlDouble;
                case A.CellBorderType.Dotted:
                case A.CellBorderType.Hair: return XlLineStyle.xlDot;
                case A.CellBorderType.Dashed:
                case A.CellBorderType.MediumDashed: return XlLineStyle.xlDash;
                case A.CellBorderType.DashDot:
                case A.CellBorderType.MediumDashDot: return XlLineStyle.xlDashDot;
                case A.CellBorderType.DashDotDot:
                case A.CellBorderType.MediumDashDotDot: return XlLineStyle.xlDashDotDot;
                case A.CellBorderType.SlantedDashDot: return XlLineStyle.xlSlantDashDot;
                default: return XlLineStyle.xlContinuous;
            }
        }
    }

    public class Shape
    {
        public string Name { get; set; }
        public MsoShapeType Type { get; set; }
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();
    }

    public class Chart
    {
        public string Name { get; set; }
        public dynamic Parent { get; set; }

        /// <summary>
        /// This always throws, whereas Excel writes the chart to an image file.
        /// </summary>
        public bool Export(string Filename, object FilterName, object Interactive)
        {
            throw new NotSupportedException("The Excel stand-in does not export charts.");
        }
    }

    public class ChartObject
    {
        public Chart Chart { get; } = new Chart();

        public void Select()
        {
        }
    }
}
