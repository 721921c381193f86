// Stand-in for Aspose.Cells' Worksheet, Cells, Cell, Range, PageSetup and Comment, on a ClosedXML
// worksheet. Rows and columns are 0-based here, as in Aspose.Cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum CellValueType
    {
        IsNull,
        IsString,
        IsNumeric,
        IsBool,
        IsDateTime,
        IsError,
        IsUnknown
    }

    public class Worksheet
    {
        internal IXLWorksheet Sheet { get; }

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Cells = new Cells(this);
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public bool IsVisible => Sheet.Visibility == XLWorksheetVisibility.Visible;

        public Cells Cells { get; }

        public PageSetup PageSetup => new PageSetup(Sheet.PageSetup);

        public ListObjectCollection ListObjects => new ListObjectCollection(Sheet.Tables);

        public CommentCollection Comments => new CommentCollection(this);

        /// <summary>
        /// Charts are not read by the stand-in: none.
        /// </summary>
        public ChartCollection Charts { get; } = new ChartCollection();

        /// <summary>
        /// Drawings are not read by the stand-in: none.
        /// </summary>
        public ShapeCollection Shapes { get; } = new ShapeCollection();
    }

    public class Cells : IEnumerable<Cell>
    {
        private readonly Worksheet mSheet;

        internal Cells(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Cell this[int row, int column] => new Cell(mSheet.Sheet.Cell(row + 1, column + 1));

        public RowCollection Rows => new RowCollection(mSheet.Sheet);

        public ColumnCollection Columns => new ColumnCollection(mSheet.Sheet);

        public int MaxDataRow => (mSheet.Sheet.LastRowUsed()?.RowNumber() ?? 0) - 1;

        public int MaxDataColumn => (mSheet.Sheet.LastColumnUsed()?.ColumnNumber() ?? 0) - 1;

        public Range MaxDisplayRange
        {
            get
            {
                var used = mSheet.Sheet.RangeUsed();
                return used == null ? CreateRange(0, 0, 1, 1) : new Range(used);
            }
        }

        public Range CreateRange(int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            return new Range(mSheet.Sheet.Range(firstRow + 1, firstColumn + 1, firstRow + rowCount, firstColumn + columnCount));
        }

        /// <summary>
        /// Reads a delimited text file into the sheet from the given cell; numbers become numbers.
        /// </summary>
        public void ImportCSV(string file, TxtLoadOptions options, int firstRow, int firstColumn)
        {
            int row = firstRow;
            foreach (string line in File.ReadAllLines(file))
            {
                var fields = Regex.Matches(line, "(?:^|" + Regex.Escape(options.Separator.ToString()) + ")(\"(?:[^\"]|\"\")*\"|[^" + Regex.Escape(options.Separator.ToString()) + "]*)");
                int column = firstColumn;
                foreach (Match field in fields)
                {
                    string text = field.Groups[1].Value;
                    if (text.StartsWith("\"") && text.EndsWith("\"") && text.Length > 1)
                        text = text.Substring(1, text.Length - 2).Replace("\"\"", "\"");
                    var cell = mSheet.Sheet.Cell(row + 1, column + 1);
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                        cell.Value = number;
                    else if (text.Length > 0)
                        cell.Value = text;
                    column++;
                }
                row++;
            }
        }

        public DataTable ExportDataTable(int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            var table = new DataTable();
            for (int column = 0; column < columnCount; column++)
                table.Columns.Add("Column" + (column + 1), typeof(object));
            for (int row = 0; row < rowCount; row++)
                table.Rows.Add(Enumerable.Range(0, columnCount).Select(column => this[firstRow + row, firstColumn + column].Value).ToArray());
            return table;
        }

        /// <summary>
        /// The cells that hold something, row by row.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator()
        {
            return mSheet.Sheet.CellsUsed(XLCellsUsedOptions.Contents).Select(cell => new Cell(cell)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Cell
    {
        internal IXLCell XLCell { get; }

        internal Cell(IXLCell cell)
        {
            XLCell = cell;
        }

        public int Row => XLCell.Address.RowNumber - 1;

        public int Column => XLCell.Address.ColumnNumber - 1;

        public bool IsFormula => XLCell.HasFormula;

        public string Formula
        {
            get { return XLCell.HasFormula ? "=" + XLCell.FormulaA1 : null; }
            set { XLCell.FormulaA1 = value.TrimStart('='); }
        }

        public CellValueType Type
        {
            get
            {
                switch (XLCell.DataType)
                {
                    case XLDataType.Text: return CellValueType.IsString;
                    case XLDataType.Number: return CellValueType.IsNumeric;
                    case XLDataType.Boolean: return CellValueType.IsBool;
                    case XLDataType.DateTime: return CellValueType.IsDateTime;
                    case XLDataType.Error: return CellValueType.IsError;
                    case XLDataType.Blank: return CellValueType.IsNull;
                    default: return CellValueType.IsUnknown;
                }
            }
        }

        /// <summary>
        /// The value as the cell shows it (its number format applied).
        /// </summary>
        public string StringValue => XLCell.GetFormattedString();

        public object Value
        {
            get
            {
                var value = XLCell.Value;
                if (value.IsBlank) return null;
                if (value.IsNumber) return value.GetNumber();
                if (value.IsBoolean) return value.GetBoolean();
                if (value.IsDateTime) return value.GetDateTime();
                return value.ToString(CultureInfo.InvariantCulture);
            }
            set { XLCell.Value = XLCellValue.FromObject(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The text as HTML: a Font element with the cell font's name, size and colour around the
        /// escaped text. Setting it keeps the text of the markup.
        /// </summary>
        public string HtmlString
        {
            get
            {
                var font = XLCell.Style.Font;
                string color = font.FontColor.ColorType == XLColorType.Color ? SpreadsheetMLWriter.Hex(font.FontColor.Color) : "#000000";
                string text = WebUtility.HtmlEncode(StringValue).Replace("\n", "<br/>");
                if (font.Bold) text = "<b>" + text + "</b>";
                if (font.Italic) text = "<i>" + text + "</i>";
                return string.Format(CultureInfo.InvariantCulture, "<Font Style=\"FONT-FAMILY: {0};FONT-SIZE: {1}pt;COLOR: {2};\">{3}</Font>", font.FontName, font.FontSize, color, text);
            }
            // Bold, italic, font and colour in the markup are dropped, unlike Aspose.Cells, which
            // applies them to the cell's text.
            set { XLCell.Value = TextOf(value); }
        }

        internal static string TextOf(string html)
        {
            var holder = new XmlDocument().CreateElement("html");
            try
            {
                holder.InnerXml = Regex.Replace(html ?? string.Empty, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase);
                return holder.InnerText;
            }
            catch (XmlException)
            {
                return WebUtility.HtmlDecode(Regex.Replace(html ?? string.Empty, "<[^>]*>", string.Empty));
            }
        }

        public Style GetStyle()
        {
            return Style.Of(XLCell.Style);
        }

        public void SetStyle(Style style)
        {
            style.ApplyTo(XLCell.Style);
        }
    }

    public class Row
    {
        internal Row(IXLRow row)
        {
            IsHidden = row.IsHidden;
        }

        public bool IsHidden { get; }
    }

    public class RowCollection
    {
        private readonly IXLWorksheet mSheet;

        internal RowCollection(IXLWorksheet sheet)
        {
            mSheet = sheet;
        }

        public Row this[int index] => new Row(mSheet.Row(index + 1));
    }

    public class Column
    {
        internal Column(IXLColumn column)
        {
            IsHidden = column.IsHidden;
        }

        public bool IsHidden { get; }
    }

    public class ColumnCollection
    {
        private readonly IXLWorksheet mSheet;

        internal ColumnCollection(IXLWorksheet sheet)
        {
            mSheet = sheet;
        }

        public Column this[int index] => new Column(mSheet.Column(index + 1));
    }

    public class Range
    {
        internal IXLRange XLRange { get; }

        internal Range(IXLRange range)
        {
            XLRange = range;
        }

        public int FirstRow => XLRange.RangeAddress.FirstAddress.RowNumber - 1;
        public int FirstColumn => XLRange.RangeAddress.FirstAddress.ColumnNumber - 1;
        public int RowCount => XLRange.RowCount();
        public int ColumnCount => XLRange.ColumnCount();

        /// <summary>
        /// Copies the source range's cells (values and styles) here.
        /// </summary>
        public void Copy(Range source)
        {
            source.XLRange.CopyTo(XLRange.FirstCell());
        }
    }

    /// <summary>
    /// The headers and footers of a sheet: sections 0 (left), 1 (centre) and 2 (right). A header
    /// read from a file, or set for all pages, is ClosedXML's odd-page one.
    /// </summary>
    public class PageSetup
    {
        private readonly IXLPageSetup mSetup;

        internal PageSetup(IXLPageSetup setup)
        {
            mSetup = setup;
        }

        public string GetHeader(int section) => Item(mSetup.Header, section).GetText(XLHFOccurrence.OddPages);
        public string GetFooter(int section) => Item(mSetup.Footer, section).GetText(XLHFOccurrence.OddPages);
        public void SetHeader(int section, string script) => Set(Item(mSetup.Header, section), script);
        public void SetFooter(int section, string script) => Set(Item(mSetup.Footer, section), script);

        private static IXLHFItem Item(IXLHeaderFooter headerFooter, int section)
        {
            return section == 0 ? headerFooter.Left : section == 1 ? headerFooter.Center : headerFooter.Right;
        }

        private static void Set(IXLHFItem item, string script)
        {
            item.Clear();
            if (!string.IsNullOrEmpty(script))
                item.AddText(script);
        }
    }

    public class Comment
    {
        private readonly IXLComment mComment;

        internal Comment(IXLComment comment)
        {
            mComment = comment;
            Font = new CommentFont(comment);
        }

        public string Note => mComment.Text;

        /// <summary>
        /// The note as HTML (a Font element around the escaped text); setting it keeps the text.
        /// </summary>
        public string HtmlNote
        {
            get { return "<Font>" + WebUtility.HtmlEncode(mComment.Text).Replace("\n", "<br/>") + "</Font>"; }
            set
            {
                // Only the plain text of the markup is kept, unlike Aspose.Cells, which also
                // applies its formatting to the note.
                mComment.ClearText();
                mComment.AddText(Cell.TextOf(value));
            }
        }

        public CommentFont Font { get; }

        public class CommentFont
        {
            private readonly IXLComment mComment;

            internal CommentFont(IXLComment comment)
            {
                mComment = comment;
            }

            public bool IsBold
            {
                get { return mComment.Any(run => run.Bold); }
                set
                {
                    foreach (var run in mComment)
                        run.Bold = value;
                }
            }
        }
    }

    public class CommentCollection
    {
        private readonly Worksheet mSheet;

        internal CommentCollection(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public Comment this[int row, int column]
        {
            get
            {
                var cell = mSheet.Sheet.Cell(row + 1, column + 1);
                return cell.HasComment ? new Comment(cell.GetComment()) : null;
            }
        }
    }
}
