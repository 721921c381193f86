// Part of the Aspose.Cells stand-in: writes a workbook as XML Spreadsheet 2003 (SpreadsheetML),
// as Aspose.Cells' SaveFormat.SpreadsheetML does: the cell styles, then per sheet its columns and
// rows (hidden ones marked), each cell with its style, merge, type and value. Every Row and Cell
// carries its ss:Index.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    internal static class SpreadsheetMLWriter
    {
        private const string SS = "urn:schemas-microsoft-com:office:spreadsheet";

        public static void Write(Workbook book, string file)
        {
            var styles = new Dictionary<string, string>();
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            var sheets = new StringBuilder();
            using (var writer = XmlWriter.Create(sheets, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                foreach (var sheet in book.Worksheets)
                    WriteSheet(writer, sheet.Sheet, styles);
            }

            using (var writer = XmlWriter.Create(file, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", SS);
                writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
                writer.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
                writer.WriteAttributeString("xmlns", "ss", null, SS);
                writer.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");
                writer.WriteStartElement("Styles", SS);
                writer.WriteStartElement("Style", SS);
                writer.WriteAttributeString("ss", "ID", SS, "Default");
                writer.WriteAttributeString("ss", "Name", SS, "Normal");
                writer.WriteStartElement("Font", SS);
                writer.WriteAttributeString("ss", "FontName", SS, book.Book.Style.Font.FontName);
                writer.WriteAttributeString("ss", "Size", SS, book.Book.Style.Font.FontSize.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteEndElement();
                foreach (var style in styles)
                    writer.WriteRaw(style.Key.Replace("{ID}", style.Value));
                writer.WriteEndElement();
                writer.WriteRaw(sheets.ToString());
                writer.WriteEndElement();
            }
        }

        private static void WriteSheet(XmlWriter writer, IXLWorksheet sheet, Dictionary<string, string> styles)
        {
            int rows = sheet.LastRowUsed(XLCellsUsedOptions.All)?.RowNumber() ?? 0;
            int columns = sheet.LastColumnUsed(XLCellsUsedOptions.All)?.ColumnNumber() ?? 0;
            var merges = sheet.MergedRanges.ToDictionary(range => (range.RangeAddress.FirstAddress.RowNumber, range.RangeAddress.FirstAddress.ColumnNumber));
            var covered = new HashSet<(int, int)>(sheet.MergedRanges.SelectMany(range => range.Cells().Select(cell => (cell.Address.RowNumber, cell.Address.ColumnNumber))));

            writer.WriteStartElement("Worksheet", SS);
            writer.WriteAttributeString("ss", "Name", SS, sheet.Name);
            writer.WriteStartElement("Table", SS);
            writer.WriteAttributeString("ss", "ExpandedColumnCount", SS, columns.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ss", "ExpandedRowCount", SS, rows.ToString(CultureInfo.InvariantCulture));
            for (int column = 1; column <= columns; column++)
            {
                writer.WriteStartElement("Column", SS);
                writer.WriteAttributeString("ss", "Index", SS, column.ToString(CultureInfo.InvariantCulture));
                if (sheet.Column(column).IsHidden)
                    writer.WriteAttributeString("ss", "Hidden", SS, "1");
                writer.WriteAttributeString("ss", "Width", SS, (sheet.Column(column).Width * 5.25).ToString("0.##", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            for (int row = 1; row <= rows; row++)
            {
                writer.WriteStartElement("Row", SS);
                writer.WriteAttributeString("ss", "Index", SS, row.ToString(CultureInfo.InvariantCulture));
                if (sheet.Row(row).IsHidden)
                    writer.WriteAttributeString("ss", "Hidden", SS, "1");
                for (int column = 1; column <= columns; column++)
                {
                    bool topLeft = merges.TryGetValue((row, column), out var merge);
                    if (covered.Contains((row, column)) && !topLeft)
                        continue;
                    var cell = sheet.Cell(row, column);
                    writer.WriteStartElement("Cell", SS);
                    writer.WriteAttributeString("ss", "Index", SS, column.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("ss", "StyleID", SS, StyleId(cell.Style, styles));
                    if (topLeft)
                    {
                        if (merge.ColumnCount() > 1)
                            writer.WriteAttributeString("ss", "MergeAcross", SS, (merge.ColumnCount() - 1).ToString(CultureInfo.InvariantCulture));
                        if (merge.RowCount() > 1)
                            writer.WriteAttributeString("ss", "MergeDown", SS, (merge.RowCount() - 1).ToString(CultureInfo.InvariantCulture));
                    }
                    if (cell.HasFormula)
                        writer.WriteAttributeString("ss", "Formula", SS, "=" + cell.FormulaA1);
                    WriteData(writer, cell);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteData(XmlWriter writer, IXLCell cell)
        {
            var value = cell.CachedValue;
            string type, text;
            if (value.IsBlank)
                return;
            if (value.IsNumber)
            {
                type = "Number";
                text = value.GetNumber().ToString("R", CultureInfo.InvariantCulture);
            }
            else if (value.IsDateTime)
            {
                type = "DateTime";
                text = value.GetDateTime().ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            else if (value.IsTimeSpan)
            {
                type = "DateTime";
                text = new System.DateTime(1899, 12, 31).Add(value.GetTimeSpan()).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            else if (value.IsBoolean)
            {
                type = "Boolean";
                text = value.GetBoolean() ? "1" : "0";
            }
            else if (value.IsError)
            {
                type = "Error";
                text = value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                type = "String";
                text = value.GetText();
            }
            writer.WriteStartElement("Data", SS);
            writer.WriteAttributeString("ss", "Type", SS, type);
            writer.WriteString(text);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The id ("s62", ...) of the style with the cell's font, fill, alignment, borders and number
        /// format, written once.
        /// </summary>
        private static string StyleId(IXLStyle style, Dictionary<string, string> styles)
        {
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                writer.WriteStartElement("ss", "Style", SS);
                writer.WriteAttributeString("ss", "ID", SS, "{ID}");
                // Only horizontal alignment and wrapping are written; vertical alignment, indent
                // and text rotation are dropped, though SpreadsheetML's Alignment element carries
                // them and Aspose.Cells writes them.
                if (style.Alignment.Horizontal != XLAlignmentHorizontalValues.General || style.Alignment.WrapText)
                {
                    writer.WriteStartElement("ss", "Alignment", SS);
                    if (style.Alignment.Horizontal != XLAlignmentHorizontalValues.General)
                        writer.WriteAttributeString("ss", "Horizontal", SS, style.Alignment.Horizontal.ToString());
                    if (style.Alignment.WrapText)
                        writer.WriteAttributeString("ss", "WrapText", SS, "1");
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("ss", "Borders", SS);
                WriteBorder(writer, "Left", style.Border.LeftBorder, style.Border.LeftBorderColor);
                WriteBorder(writer, "Top", style.Border.TopBorder, style.Border.TopBorderColor);
                WriteBorder(writer, "Right", style.Border.RightBorder, style.Border.RightBorderColor);
                WriteBorder(writer, "Bottom", style.Border.BottomBorder, style.Border.BottomBorderColor);
                writer.WriteEndElement();
                writer.WriteStartElement("ss", "Font", SS);
                writer.WriteAttributeString("ss", "FontName", SS, style.Font.FontName);
                writer.WriteAttributeString("ss", "Size", SS, style.Font.FontSize.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("ss", "Color", SS, Hex(Style.ColorOf(style.Font.FontColor)));
                if (style.Font.Bold) writer.WriteAttributeString("ss", "Bold", SS, "1");
                if (style.Font.Italic) writer.WriteAttributeString("ss", "Italic", SS, "1");
                // Every underline kind is written as Single, so a double underline comes out
                // single, where Aspose.Cells writes Double.
                if (style.Font.Underline != XLFontUnderlineValues.None) writer.WriteAttributeString("ss", "Underline", SS, "Single");
                if (style.Font.Strikethrough) writer.WriteAttributeString("ss", "StrikeThrough", SS, "1");
                writer.WriteEndElement();
                if (style.Fill.PatternType != XLFillPatternValues.None)
                {
                    writer.WriteStartElement("ss", "Interior", SS);
                    writer.WriteAttributeString("ss", "Color", SS, Hex(Style.ColorOf(style.Fill.BackgroundColor)));
                    // Any fill is written as a solid pattern in the background color, whatever the
                    // cell's pattern type, while Aspose.Cells keeps the pattern.
                    writer.WriteAttributeString("ss", "Pattern", SS, "Solid");
                    writer.WriteEndElement();
                }
                string format = !string.IsNullOrEmpty(style.NumberFormat.Format) ? style.NumberFormat.Format : BuiltInFormat(style.NumberFormat.NumberFormatId);
                if (format != null)
                {
                    writer.WriteStartElement("ss", "NumberFormat", SS);
                    writer.WriteAttributeString("ss", "Format", SS, format);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            string key = xml.ToString();
            if (!styles.TryGetValue(key, out string id))
                styles[key] = id = "s" + (62 + styles.Count);
            return id;
        }

        private static void WriteBorder(XmlWriter writer, string position, XLBorderStyleValues line, XLColor color)
        {
            if (line == XLBorderStyleValues.None)
                return;
            writer.WriteStartElement("ss", "Border", SS);
            writer.WriteAttributeString("ss", "Position", SS, position);
            // Dash-dot, dash-dot-dot and slanted dash styles all become Dash here, though
            // SpreadsheetML has DashDot, DashDotDot and SlantDashDot line styles that Aspose.Cells
            // writes.
            writer.WriteAttributeString("ss", "LineStyle", SS, line == XLBorderStyleValues.Double ? "Double" : line == XLBorderStyleValues.Dotted ? "Dot" : line.ToString().Contains("Dash") ? "Dash" : "Continuous");
            writer.WriteAttributeString("ss", "Weight", SS, line == XLBorderStyleValues.Thick ? "3" : line.ToString().StartsWith("Medium") ? "2" : "1");
            writer.WriteAttributeString("ss", "Color", SS, Hex(Style.ColorOf(color)));
            writer.WriteEndElement();
        }

        internal static string Hex(System.Drawing.Color color)
        {
            return string.Format("#{0:X6}", color.ToArgb() & 0xFFFFFF);
        }

        /// <summary>
        /// The format code of a built-in number format id (General and unknown ids: none).
        /// </summary>
        private static string BuiltInFormat(int id)
        {
            // Only these built-in ids map to a code; any other built-in format, such as currency
            // or fractions, gets no NumberFormat element here, while Aspose.Cells keeps the cell's
            // format.
            switch (id)
            {
                case 1: return "0";
                case 2: return "0.00";
                case 3: return "#,##0";
                case 4: return "#,##0.00";
                case 9: return "0%";
                case 10: return "0.00%";
                case 11: return "0.00E+00";
                case 14: return "m/d/yy";
                case 15: return "d-mmm-yy";
                case 20: return "h:mm";
                case 22: return "m/d/yy h:mm";
                case 49: return "@";
                default: return null;
            }
        }
    }
}
