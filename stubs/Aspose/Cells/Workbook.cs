// Stand-in for Aspose.Cells' Workbook, WorksheetCollection and License: a workbook read from
// .xlsx (ClosedXML) or .csv, saved as .xlsx, CSV, HTML or SpreadsheetML 2003.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Cells.Tables;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Xlsx,
        Excel97To2003,
        CSV,
        Html,
        SpreadsheetML
    }

    /// <summary>
    /// The library's licence. The stand-in has none to apply: it stays unlicensed whatever it is
    /// given.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }

    public class WorkbookSettings
    {
        /// <summary>
        /// The culture the workbook's numbers and dates are read and shown in.
        /// </summary>
        public System.Globalization.CultureInfo CultureInfo { get; set; } = System.Globalization.CultureInfo.InvariantCulture;
    }

    public class TxtLoadOptions
    {
        public char Separator { get; set; } = ',';
    }

    public class Workbook
    {
        internal XLWorkbook Book { get; }

        public Workbook()
        {
            Book = new XLWorkbook();
            Worksheets = new WorksheetCollection(this);
            Worksheets.Add("Sheet1");
        }

        /// <summary>
        /// Opens an .xlsx (or .xlsm) workbook, or a .csv file as one sheet. Legacy .xls files are
        /// not read by the stand-in.
        /// </summary>
        public Workbook(string file)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".csv" || extension == ".txt")
            {
                Book = new XLWorkbook();
                Worksheets = new WorksheetCollection(this);
                Worksheets.Add(Path.GetFileNameWithoutExtension(file)).Cells.ImportCSV(file, new TxtLoadOptions(), 0, 0);
                return;
            }
            if (extension == ".xls")
                throw new NotSupportedException("The Aspose.Cells stand-in does not read .xls workbooks: " + file);
            Book = new XLWorkbook(file);
            Worksheets = new WorksheetCollection(this);
            foreach (var sheet in Book.Worksheets)
                Worksheets.Attach(sheet);
            Worksheets.TableStyles.Read(file);
        }

        public WorksheetCollection Worksheets { get; }

        public WorkbookSettings Settings { get; } = new WorkbookSettings();

        public Style DefaultStyle => new Style { Font = { Name = Book.Style.Font.FontName, Size = Book.Style.Font.FontSize } };

        public void Save(string file, SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Xlsx:
                    Book.SaveAs(file);
                    break;
                case SaveFormat.SpreadsheetML:
                    SpreadsheetMLWriter.Write(this, file);
                    break;
                case SaveFormat.CSV:
                    File.WriteAllText(file, string.Join("\r\n", Rows(Worksheets[0]).Select(row => string.Join(",", row.Select(Quote)))), new UTF8Encoding(false));
                    break;
                case SaveFormat.Html:
                    var html = new StringBuilder("<html><body>");
                    foreach (var sheet in Worksheets)
                    {
                        html.Append("<table>");
                        foreach (var row in Rows(sheet))
                            html.Append("<tr>").Append(string.Concat(row.Select(text => "<td>" + System.Net.WebUtility.HtmlEncode(text) + "</td>"))).Append("</tr>");
                        html.Append("</table>");
                    }
                    File.WriteAllText(file, html.Append("</body></html>").ToString(), new UTF8Encoding(false));
                    break;
                default:
                    // Excel97To2003 ends up here and throws, whereas Aspose.Cells writes an .xls
                    // workbook for it.
                    throw new NotSupportedException("The Aspose.Cells stand-in does not write " + format);
            }
        }

        private static IEnumerable<IEnumerable<string>> Rows(Worksheet sheet)
        {
            int rows = sheet.Cells.MaxDataRow, columns = sheet.Cells.MaxDataColumn + 1;
            for (int row = 0; row <= rows; row++)
                yield return Enumerable.Range(0, columns).Select(column => sheet.Cells[row, column].StringValue);
        }

        private static string Quote(string text)
        {
            return text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook mBook;
        private readonly List<Worksheet> mSheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook book)
        {
            mBook = book;
        }

        public int Count => mSheets.Count;

        public Worksheet this[int index] => mSheets[index];

        public TableStyleCollection TableStyles { get; } = new TableStyleCollection();

        internal void Attach(IXLWorksheet sheet)
        {
            mSheets.Add(new Worksheet(sheet));
        }

        internal Worksheet Add(string name)
        {
            var sheet = new Worksheet(mBook.Book.Worksheets.Add(name));
            mSheets.Add(sheet);
            return sheet;
        }

        /// <summary>
        /// Adds a sheet named after its position ("Sheet2"); gives its index.
        /// </summary>
        public int Add()
        {
            int number = mSheets.Count + 1;
            while (mSheets.Any(s => s.Name == "Sheet" + number))
                number++;
            Add("Sheet" + number);
            return mSheets.Count - 1;
        }

        public void RemoveAt(int index)
        {
            mSheets[index].Sheet.Delete();
            mSheets.RemoveAt(index);
        }

        public IEnumerator<Worksheet> GetEnumerator() => mSheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
