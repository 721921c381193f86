// Stand-in for Aspose.Cells.Tables: the tables of a sheet (ClosedXML) and the workbook's own
// table styles, read from the file's styles part with DocumentFormat.OpenXml (each element's
// differential format: fill, font and borders). Excel's built-in table styles have no
// definition in the file and are not listed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Cells.Tables
{
    public enum TableStyleElementType
    {
        WholeTable,
        HeaderRow,
        TotalRow,
        FirstColumn,
        LastColumn,
        FirstRowStripe,
        SecondRowStripe,
        FirstColumnStripe,
        SecondColumnStripe,
        FirstHeaderCell,
        LastHeaderCell,
        FirstTotalCell,
        LastTotalCell,
        FirstSubtotalColumn,
        SecondSubtotalColumn,
        ThirdSubtotalColumn,
        FirstSubtotalRow,
        SecondSubtotalRow,
        ThirdSubtotalRow,
        BlankRow,
        FirstColumnSubheading,
        SecondColumnSubheading,
        ThirdColumnSubheading,
        FirstRowSubheading,
        SecondRowSubheading,
        ThirdRowSubheading,
        PageFieldLabels,
        PageFieldValues,
        GrandTotalRow,
        GrandTotalColumn
    }

    public class ListObject
    {
        private readonly IXLTable mTable;

        internal ListObject(IXLTable table)
        {
            mTable = table;
        }

        public string DisplayName => mTable.Name;

        public string TableStyleName => mTable.Theme?.Name ?? string.Empty;

        internal void UpdateColumnName()
        {
            int column = mTable.RangeAddress.FirstAddress.ColumnNumber;
            foreach (var field in mTable.Fields)
            {
                string header = mTable.Worksheet.Cell(mTable.RangeAddress.FirstAddress.RowNumber, column + field.Index).GetString();
                if (header.Length > 0 && field.Name != header)
                    field.Name = header;
            }
        }
    }

    public class ListObjectCollection : IEnumerable<ListObject>
    {
        private readonly List<ListObject> mTables;

        internal ListObjectCollection(IXLTables tables)
        {
            mTables = tables.Select(table => new ListObject(table)).ToList();
        }

        /// <summary>
        /// Gives each table's columns the names their header cells now show.
        /// </summary>
        public void UpdateColumnName()
        {
            foreach (var table in mTables)
                table.UpdateColumnName();
        }

        public IEnumerator<ListObject> GetEnumerator() => mTables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TableStyleElement
    {
        private readonly Style mStyle;

        internal TableStyleElement(Style style)
        {
            mStyle = style;
        }

        public Style GetElementStyle() => mStyle;
    }

    public class TableStyleElementCollection
    {
        internal Dictionary<TableStyleElementType, TableStyleElement> Elements { get; } = new Dictionary<TableStyleElementType, TableStyleElement>();

        /// <summary>
        /// The element of that type, or null when the style does not format it.
        /// </summary>
        public TableStyleElement this[TableStyleElementType type] => Elements.TryGetValue(type, out var element) ? element : null;
    }

    public class TableStyle
    {
        public string Name { get; internal set; }

        public TableStyleElementCollection TableStyleElements { get; } = new TableStyleElementCollection();
    }

    public class TableStyleCollection : IEnumerable<TableStyle>
    {
        private readonly List<TableStyle> mStyles = new List<TableStyle>();

        public int Count => mStyles.Count;

        public IEnumerator<TableStyle> GetEnumerator() => mStyles.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void Read(string file)
        {
            using (var document = SpreadsheetDocument.Open(file, false))
            {
                var stylesheet = document.WorkbookPart?.WorkbookStylesPart?.Stylesheet;
                if (stylesheet?.TableStyles == null)
                    return;
                var formats = stylesheet.DifferentialFormats?.Elements<X.DifferentialFormat>().ToList() ?? new List<X.DifferentialFormat>();
                foreach (var definition in stylesheet.TableStyles.Elements<X.TableStyle>())
                {
                    var style = new TableStyle { Name = definition.Name?.Value };
                    foreach (var element in definition.Elements<X.TableStyleElement>())
                    {
                        if (!Enum.TryParse(element.Type?.InnerText, true, out TableStyleElementType type))
                            continue;
                        int id = (int)(element.FormatId?.Value ?? 0u);
                        style.TableStyleElements.Elements[type] = new TableStyleElement(id < formats.Count ? StyleOf(formats[id]) : new Style());
                    }
                    mStyles.Add(style);
                }
            }
        }

        private static Style StyleOf(X.DifferentialFormat format)
        {
            var style = new Style();
            var fill = format.Fill?.PatternFill;
            var fillColor = ColorOf(fill?.BackgroundColor) ?? ColorOf(fill?.ForegroundColor);
            if (fillColor.HasValue)
            {
                style.Pattern = BackgroundType.Solid;
                style.ForegroundColor = style.BackgroundColor = fillColor.Value;
            }
            var font = format.Font;
            if (font != null)
            {
                style.Font.IsBold = font.Elements<X.Bold>().Any(b => b.Val == null || b.Val.Value);
                style.Font.IsItalic = font.Elements<X.Italic>().Any(i => i.Val == null || i.Val.Value);
                style.Font.IsStrikeout = font.Elements<X.Strike>().Any(s => s.Val == null || s.Val.Value);
                // Every underline, double included, is read as Single here.
                style.Font.Underline = font.Elements<X.Underline>().Any() ? FontUnderlineType.Single : FontUnderlineType.None;
                style.Font.Color = ColorOf(font.Elements<X.Color>().FirstOrDefault()) ?? style.Font.Color;
                var name = font.Elements<X.FontName>().FirstOrDefault()?.Val?.Value;
                if (name != null) style.Font.Name = name;
                var size = font.Elements<X.FontSize>().FirstOrDefault()?.Val?.Value;
                if (size != null) style.Font.Size = size.Value;
            }
            var border = format.Border;
            if (border != null)
            {
                // Only the four sides and the inner horizontal and vertical borders are read;
                // diagonal borders in the format are left unset.
                SetBorder(style.Borders[BorderType.LeftBorder], border.LeftBorder);
                SetBorder(style.Borders[BorderType.RightBorder], border.RightBorder);
                SetBorder(style.Borders[BorderType.TopBorder], border.TopBorder);
                SetBorder(style.Borders[BorderType.BottomBorder], border.BottomBorder);
                SetBorder(style.Borders[BorderType.Horizontal], border.HorizontalBorder);
                SetBorder(style.Borders[BorderType.Vertical], border.VerticalBorder);
            }
            return style;
        }

        private static void SetBorder(Border target, X.BorderPropertiesType source)
        {
            if (source?.Style == null)
                return;
            Enum.TryParse(source.Style.InnerText, true, out CellBorderType lineStyle);
            target.LineStyle = lineStyle;
            target.Color = ColorOf(source.Color) ?? Color.Black;
        }

        /// <summary>
        /// Only an explicit rgb value is read; a theme or indexed colour gives null, so the caller
        /// keeps its default, where Aspose.Cells resolves those colours. An alpha byte in the file
        /// is overridden, so the colour is always opaque.
        /// </summary>
        private static Color? ColorOf(X.ColorType color)
        {
            string rgb = color?.Rgb?.Value;
            if (string.IsNullOrEmpty(rgb))
                return null;
            int argb = int.Parse(rgb.Length == 6 ? "FF" + rgb : rgb, NumberStyles.HexNumber);
            return Color.FromArgb(argb | unchecked((int)0xFF000000));
        }
    }
}
