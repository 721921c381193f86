/*
 * Reads workbooks through Excel automation and turns what it finds into plain data objects: sheet
 * names, charts exported as image bytes, MathML equations pulled from text boxes, table and pivot
 * styles, cell number formats, and an XML Spreadsheet copy of a workbook. Each public entry point
 * creates its own MsExcelApplicationHandle, opens the workbook read-only through it, and adds
 * every COM object it touches to the handle's References list. Disposing the handle at the end of
 * the using scope quits Excel and releases all of those objects. The static Create* helpers take
 * that same handle, so objects they reach while walking borders, fonts and tables are released
 * with the caller's objects. Most failures are caught so that the method still returns whatever it
 * has collected so far.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using Action = System.Action;
using Application = Microsoft.Office.Interop.Excel.Application;
using BorderWeight = Microsoft.Office.Interop.Excel.XlBorderWeight;
using Color = System.Drawing.Color;
using LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle;

namespace TELTATRO.MsExcelInteropKit
{
    public partial class MsExcelInteropWrapper : IMsExcelWrapper, IController
    {
        /// <summary>
        /// Filter names passed to Chart.Export, indexed by the integer value of the requested
        /// MsExcelShapeStorageTypes; the last entry is null.
        /// </summary>
        public static object[] OpaqueImageTypes { get; private set; } = {
            "BMP",
            "GIF",
            "PNG",
            "JPEG",
            "EPS",
            "TIFF",
            null
        };

        /// <summary>
        /// Owns one Excel process for a single operation and every COM object taken from it, so
        /// that they can all be released together.
        /// </summary>
        public class MsExcelApplicationHandle : IDisposable
        {
            private Application mApplication;

            /// <summary>
            /// Lazily starts Excel on first access and records the instance as the first entry in
            /// References, so later accesses reuse the same process.
            /// </summary>
            public Application Application
            {
                get
                {
                    if (mApplication == null)
                    {
                        mApplication =
                            new Application(); // the CoClass of Excel.Application (CLSID 00024500-0000-0000-C000-000000000046)
                        References.Add(mApplication);
                    }

                    return mApplication;
                }
            }

            /// <summary>
            /// Collects garbage and waits for finalizers before quitting, so that runtime wrappers
            /// nobody references any more are finalized first; then each recorded COM object is
            /// fully released, not just decremented once.
            /// </summary>
            public void Dispose()
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();

                mApplication?.Quit();

                foreach (var reference in References)
                {
                    if (Marshal.IsComObject(reference)) Marshal.FinalReleaseComObject(reference);
                }
            }

            /// <summary>
            /// Every caller adds each COM object it obtains here; anything that is not a COM object
            /// is skipped at release time.
            /// </summary>
            public List<object> References { get; } = new List<object>();
        }

        /// <summary>
        /// Starts a short-lived Excel instance just to read its version string; true only when the
        /// major part parses and is at least 14, and false when starting Excel or parsing fails.
        /// </summary>
        public bool IsMinimumVersionInstalled
        {
            get
            {
                Trace.WriteLine("Getting minimum version.");

                using var mah = new MsExcelApplicationHandle();

                try
                {
                    var version = System.Version.Parse(mah.Application.Version);
                    return version.Major >= 14;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public ExecContext ExecContext { get; set; }

        public Exception LastException => ExecContext.LastException;

        public string LastExceptionString => ExecContext.LastException?.Message;

        /// <summary>
        /// Searches the text boxes on every worksheet for content that turns into MathML when
        /// copied, and returns at most one equation per text box.
        /// </summary>
        protected List<MsExcelShapeData> GetEquations(IUrl src)
        {
            Workbook wb = null;
            Workbooks wbs = null;

            var result = new List<MsExcelShapeData>();

            Trace.WriteLine("Getting equations.");

            using var mah = new MsExcelApplicationHandle();

            mah.References.Add(wbs = mah.Application.Workbooks);
            // Opened with updating links off and read-only set, so the source file is never
            // changed.
            mah.References.Add(wb = wbs.Open(src.ToFileSystemPath(), false, true));

            try
            {
                foreach (var item in wb.Sheets)
                {
                    if (item is Worksheet ws)
                    {
                        mah.References.Add(ws);

                        foreach (Microsoft.Office.Interop.Excel.Shape shape in ws.Shapes)
                        {
                            mah.References.Add(shape);

                            if (shape.Type == MsoShapeType.msoTextBox)
                            {
                                TextRange2 textRange = shape.TextFrame2.TextRange;
                                mah.References.Add(textRange);
                                var found = false;

                                // Tries sub-ranges whose two arguments are i and Length-(i+j),
                                // with i and j both below half the text length and below 10; for
                                // example, with a half-length of 4, i and j each run 1 to 3, which
                                // gives at most 9 tries. The first hit sets found, and that ends
                                // both loops.
                                for (int i = 1; i < ((textRange[-1, -1].Length / 2)) && i < 10 && !found; i++)
                                for (int j = 1; j < ((textRange[-1, -1].Length / 2)) && j < 10 && !found; j++)
                                {
                                    // The sub-range is selected and copied so that Excel puts it
                                    // on the clipboard, where the equation markup can be read
                                    // back.
                                    textRange[i, textRange.Length - (i + j)].Select();
                                    textRange[i, textRange.Length - (i + j)].Copy();

                                    string clipData = String.Empty;
                                    // The clipboard is read through Invoke on the primary editor,
                                    // which runs the read on that control's thread; the closure
                                    // writes the text back into clipData.
                                    AppKit.Application.Shared.PrimaryEditor.Invoke(new Action(() =>
                                    {
                                        clipData = Clipboard.GetText();
                                    }));

                                    // A non-null result means MathML was found in the clipboard
                                    // text; that text becomes the stored data as UTF-8 bytes.
                                    var mathml = MathMLHelpers.Extract(clipData);

                                    if (mathml != null)
                                    {
                                        clipData = mathml;
                                        found = true;

                                        result.Add(new MsExcelShapeData
                                        {
                                            Name = $"{ws.Name}_{shape.Name}",
                                            ShapeName = shape.Name,
                                            Sheet = ws.Name,
                                            ExportType = MsExcelShapeStorageTypes.MathML,
                                            Data = Encoding.UTF8.GetBytes(clipData)
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
                // The workbook is closed without saving on both the normal and the failing path; a
                // failure is logged as a warning and whatever was found before it is still
                // returned.
                wb.Close(false);
            }
            catch (Exception exception)
            {
                ExecContext?.LogStandard(
                    string.Format(ResourceStrings.Get(1, "WARNING: Failed to read equations from the workbook. ({0})"),
                        exception.Message));
                wb.Close(false);
            }

            return result;
        }

        /// <summary>
        /// Lists the names of worksheets and chart sheets in sheet order. Any failure is swallowed,
        /// so the list may be partial or empty.
        /// </summary>
        public List<string> GetWorksheetNames(IUrl wbook)
        {
            Workbook wb = null;

            var result = new List<string>();

            // Closing is wrapped so that it also ends quietly when opening failed and wb is still
            // null.
            Action CleanUp = () =>
            {
                try
                {
                    wb.Close(false);
                }
                catch
                {
                }
            };

            using var mah = new MsExcelApplicationHandle();

            try
            {
                var wbooks = mah.Application.Workbooks;
                mah.References.Add(wbooks);
                mah.References.Add(wb = wbooks.Open(wbook.ToFileSystemPath(), false, true));

                foreach (var item in wb.Sheets)
                {
                    mah.References.Add(item);

                    if (item is Worksheet ws)
                    {
                        result.Add(ws.Name);
                    }

                    if (item is Chart chart)
                    {
                        result.Add(chart.Name);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                CleanUp();
            }

            return result;
        }

        /// <summary>
        /// Returns charts as exported image bytes, or equations as MathML when the type is
        /// Equation; for equations all work is passed to GetEquations, which uses its own Excel
        /// instance.
        /// </summary>
        public List<MsExcelShapeData> GetShapesData(IUrl wbUrl, MsExcelShapeTypes type,
            MsExcelShapeStorageTypes format)
        {
            Workbook wb = null;

            Action CleanUp = () =>
            {
                try
                {
                    wb.Close(false);
                }
                catch
                {
                }
            };

            var data = new List<MsExcelShapeData>();

            if (type == MsExcelShapeTypes.Equation)
            {
                data.AddRange(GetEquations(wbUrl));
            }
            else
            {
                Trace.WriteLine("Getting shape data.");

                using var mah = new MsExcelApplicationHandle();

                try
                {
                    var wbooks = mah.Application.Workbooks;
                    mah.References.Add(wbooks);
                    mah.References.Add(wb = wbooks.Open(wbUrl.ToFileSystemPath(), false, true));

                    // Exports one chart to a temporary file in the chosen format and keeps the
                    // bytes only if the file exists and is not empty; otherwise it only writes a
                    // trace line.
                    Action<Chart, Worksheet> extractChartShape = (chart, sheet) =>
                    {
                        // The format's integer value picks the filter name, which serves both as
                        // the temporary file's extension and as the export filter.
                        var cef = OpaqueImageTypes[(int)format].ToString();
                        IUrl tmp = Url.GenerateTemporary(cef);

                        chart.Export(tmp.ToFileSystemPath(), cef, false);

                        // A chart sheet has no worksheet, so its name is taken from the chart
                        // sheet itself.
                        string sheetName = sheet == null ? chart.Name : sheet.Name;

                        if (tmp.DoesFileExist() && FileSystem.Shared.GetByteSize(tmp) > 0)
                        {
                            data.Add(new MsExcelShapeData
                            {
                                Name = $"{sheetName}_{chart.Name}",
                                ShapeName = chart.Name,
                                Sheet = sheetName,
                                ExportType = format,
                                Data = FileSystem.Shared.ReadBytesFromDisk(tmp)
                            });
                        }
                        else
                        {
                            Trace.WriteLine($"Could not export {sheetName}:{chart.Name}");
                        }
                    };

                    // Each sheet is checked both as a worksheet, for embedded chart objects, and
                    // as a chart sheet, which is exported directly with a null worksheet.
                    foreach (var item in wb.Sheets)
                    {
                        var ws = item as Worksheet;
                        var chart = item as Chart;

                        mah.References.Add(item);

                        if (ws != null)
                        {
                            mah.References.Add(ws);

                            foreach (ChartObject chartObject in ws.ChartObjects(Type.Missing))
                            {
                                mah.References.Add(chartObject);

                                var ch = chartObject.Chart;

                                mah.References.Add(ch);
                                ((_Worksheet)ws).Activate();
                                chartObject.Select();

                                extractChartShape(ch, ws);
                            }
                        }

                        if (chart != null)
                        {
                            mah.References.Add(chart);
                            extractChartShape(chart, null);
                        }
                    }

                    // CleanUp runs on both paths; if an exception occurs, the charts exported
                    // before it are still returned.
                    CleanUp();
                }
                catch
                {
                    CleanUp();
                }
            }

            return data;
        }

        /// <summary>
        /// Collects range-based tables and styled pivot tables from the workbook; on failure it
        /// closes the workbook if it was opened and returns an empty list.
        /// </summary>
        public List<MsExcelTableData> GetTablesData(IUrl wbUrl)
        {
            Workbook wb = null;
            var result = new List<MsExcelTableData>();

            using var mah = new MsExcelApplicationHandle();

            try
            {
                var wbooks = mah.Application.Workbooks;
                mah.References.Add(wbooks);
                mah.References.Add(wb = wbooks.Open(wbUrl.ToFileSystemPath(), false, true));
                result = CreateTablesData(wb, mah);
                wb.Close(false);
            }
            catch
            {
                wb?.Close(false);
            }

            return result;
        }

        /// <summary>
        /// Maps sheet name, then row, then column, to each used cell's number format string; a
        /// format that does not come back as a string is stored as null.
        /// </summary>
        public Dictionary<string, Dictionary<int, Dictionary<int, string>>> GetTablesFormats(IUrl wbUrl)
        {
            var result = new Dictionary<string, Dictionary<int, Dictionary<int, string>>>();

            Workbook wb = null;

            Action CleanUp = () =>
            {
                try
                {
                    wb.Close(false);
                }
                catch
                {
                }
            };

            using var mah = new MsExcelApplicationHandle();

            try
            {
                var wbooks = mah.Application.Workbooks;
                mah.References.Add(wbooks);
                mah.References.Add(wb = wbooks.Open(wbUrl.ToFileSystemPath(), false, true));

                // Worksheets is read from the application, not from wb, so it lists the sheets of
                // the active workbook, which here is the one just opened.
                foreach (Worksheet ws in mah.Application.Worksheets)
                {
                    mah.References.Add(ws);

                    // Each sheet gets a fresh row map; if two sheets had the same name, the later
                    // one would replace the earlier.
                    result[ws.Name] = new Dictionary<int, Dictionary<int, string>>();

                    foreach (Range cell in ws.UsedRange)
                    {
                        mah.References.Add(cell);

                        if (!result[ws.Name].ContainsKey(cell.Row))
                        {
                            result[ws.Name][cell.Row] = new Dictionary<int, string>();
                        }

                        result[ws.Name][cell.Row][cell.Column] = cell.NumberFormat as string;
                    }
                }
            }
            catch
            {
                CleanUp();
            }
            finally
            {
                // CleanUp runs from finally whether or not an exception occurred, so the workbook
                // is always closed and any error is dropped.
                CleanUp();
            }

            return result;
        }

        /// <summary>
        /// Reads one border's color, style, theme color, tint and weight. Properties that come back
        /// as DBNull get defaults, and any COM error leaves the whole result at black, thin, no
        /// tint.
        /// </summary>
        public static MsExcelBorderData CreateBorderData(Border border, MsExcelApplicationHandle mah)
        {
            try
            {
                // This first read only probes whether the border can be queried; its value is not
                // used, and a COM error here is ignored.
                int unused = border.LineStyle;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }

            mah.References.Add(border);

            var result = new MsExcelBorderData
            {
                Color = Color.Black,
                LineStyle = MsExcelLineStyle.Thin,
                ThemeColor = Color.Black,
                TintAndShade = 0,
                BorderWeight = MsExcelBorderWeight.Thin
            };

            try
            {
                var lineStyle = border.LineStyle is DBNull
                    ? LineStyle.xlLineStyleNone
                    : (LineStyle)border.LineStyle;

                // When there is no line style, -1 is passed to the color conversion; otherwise 0
                // is passed.
                var invert =
                    lineStyle == LineStyle.xlLineStyleNone
                        ? -1
                        : 0;

                // The result is replaced only after every property has been read; if any read
                // throws, the defaults set above are returned unchanged.
                result = new MsExcelBorderData
                {
                    Color = border.Color is DBNull
                        ? (border.Color as DBNull).ToABGRColor()
                        : ((double)border.Color).ToABGRColor(invert),
                    LineStyle = border.LineStyle is DBNull
                        ? MsExcelLineStyle.Thin
                        : (int)border.LineStyle != unchecked((int)-4142)
                            ? (MsExcelLineStyle)(int)border.LineStyle
                            : MsExcelLineStyle.Thin,
                    ThemeColor = border.ThemeColor is DBNull
                        ? (border.ThemeColor as DBNull).ToThemeColor()
                        : ((int)border.ThemeColor).ToThemeColor(),
                    TintAndShade = border.TintAndShade is DBNull ? 0 : border.TintAndShade,
                    BorderWeight = border.Weight is DBNull
                        ? MsExcelBorderWeight.Medium
                        : (MsExcelBorderWeight)(int)border.Weight
                };
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }

            return result;
        }

        /// <summary>
        /// Reads the four outer edges and the two inside borders; diagonal borders are not read.
        /// Keys are formed by casting each XlBordersIndex to MsExcelBorderType, so the two enums
        /// must share numeric values.
        /// </summary>
        public static Dictionary<MsExcelBorderType, MsExcelBorderData> CreateBordersData(Borders borders,
            MsExcelApplicationHandle mah)
        {
            mah.References.Add(borders);

            var borderTypes = new[]
            {
                XlBordersIndex.xlEdgeTop,
                XlBordersIndex.xlEdgeBottom,
                XlBordersIndex.xlEdgeLeft,
                XlBordersIndex.xlEdgeRight,
                XlBordersIndex.xlInsideHorizontal,
                XlBordersIndex.xlInsideVertical
            };

            var bordersData = new Dictionary<MsExcelBorderType, MsExcelBorderData>();

            foreach (var idx in borderTypes)
            {
                bordersData[(MsExcelBorderType)idx] = CreateBorderData(borders[idx], mah);
            }

            return bordersData;
        }

        /// <summary>
        /// Reads one table style element's fill, borders and font. An element without its own
        /// format returns only Color and HasFormat, and the remaining fields stay at their
        /// defaults.
        /// </summary>
        public static MsExcelTableStyleItemData CreateTableStyleItemData(TableStyleElement tse,
            MsExcelApplicationHandle mah)
        {
            mah.References.Add(tse);

            var fontStyle = FontStyle.Regular;

            // A missing pattern is recorded as -1 and passed to both color conversions.
            var pattern = tse.Interior.Pattern is DBNull ? -1 : (int)tse.Interior.Pattern;

            var color = tse.Interior.Color is DBNull ? (tse.Interior.Color as DBNull).ToABGRColor() : ((double)tse.Interior.Color).ToABGRColor(pattern);
            var patternColor = tse.Interior.PatternColor is DBNull ? (tse.Interior.PatternColor as DBNull).ToABGRColor() : ((double)tse.Interior.PatternColor).ToABGRColor(pattern);

            var result = new MsExcelTableStyleItemData
            {
                Color = color,
                HasFormat = tse.HasFormat,
            };

            if (!result.HasFormat)
            {
                return result;

            }

            result.TintAndShade = tse.Interior.TintAndShade is DBNull ? 0 : (double)tse.Interior.TintAndShade;
            result.Pattern = tse.Interior.Pattern is DBNull ? MsExcelPatternType.None : (MsExcelPatternType)(int)tse.Interior.Pattern;
            result.PatternColor = patternColor;
            result.PatternTintAndShade = tse.Interior.PatternTintAndShade is DBNull ? 0 : (double)tse.Interior.PatternTintAndShade;
            result.Borders = CreateBordersData(tse.Borders, mah);

            // Fonts are built from strings such as "Name, 11.0pt"; the size is formatted with
            // invariant culture and one decimal, so the decimal separator is always a dot.
            var converter = new FontConverter();

            try
            {
                if (tse.Font.Italic is DBNull ? false : tse.Font.Italic)
                {
                    fontStyle |= FontStyle.Italic;
                }

                if (tse.Font.Bold is DBNull ? false : tse.Font.Bold)
                {
                    fontStyle |= FontStyle.Bold;
                }

                if (tse.Font.Strikethrough is DBNull ? false : tse.Font.Strikethrough)
                {
                    fontStyle |= FontStyle.Strikeout;
                }

                // Underline is read as an integer and compared with the no-underline value.
                if (!(tse.Font.Underline is DBNull) && (int)tse.Font.Underline != (int)XlUnderlineStyle.xlUnderlineStyleNone)
                {
                    fontStyle |= FontStyle.Underline;
                }

                // Without a font name the application's standard font and size are used.
                result.Font = tse.Font.Name is DBNull 
                    ? converter.ConvertFromInvariantString(
                            string.Format(CultureInfo.InvariantCulture, "{0}, {1:F1}pt", tse.Application.StandardFont, tse.Application.StandardFontSize)) as
                          System.Drawing.Font
                    : converter.ConvertFromInvariantString(string.Format(CultureInfo.InvariantCulture, "{0}, {1:F1}pt", tse.Font.Name, tse.Font.Size)) as System.Drawing.Font;
                result.FontColor = tse.Font.Color is DBNull ? Color.Transparent : ((double)tse.Font.Color).ToABGRColor(0);
                result.FontSuperscript = tse.Font.Superscript is DBNull ? false : (bool)tse.Font.Superscript;
                result.FontSubscript = tse.Font.Subscript is DBNull ? false : (bool)tse.Font.Subscript;
                result.FontStyle = fontStyle;
            }
            catch
            {
                result.Font = converter.ConvertFromInvariantString(
                    string.Format(CultureInfo.InvariantCulture, "{0}, {1:F1}pt", tse.Application.StandardFont, tse.Application.StandardFontSize)) as System.Drawing.Font;
                result.FontColor = Color.Transparent;
                result.FontSuperscript = false;
                result.FontSubscript = false;
            }


            return result;
        }

        /// <summary>
        /// Copies the table's name and builds its style data from the table's style object.
        /// </summary>
        public static MsExcelTableData CreateTableData(ListObject lo, MsExcelApplicationHandle mah)
        {
            mah.References.Add(lo);

            var result = new MsExcelTableData();

            result.Name = lo.Name;
            result.StyleData = CreateTableStyleData(lo.TableStyle, mah);

            return result;
        }

        /// <summary>
        /// Walks every worksheet and collects range-based tables first, then pivot tables, sheet by
        /// sheet. Each entry records the sheet that owns it.
        /// </summary>
        public static List<MsExcelTableData> CreateTablesData(Workbook wb, MsExcelApplicationHandle mah)
        {
            mah.References.Add(wb);

            var result = new List<MsExcelTableData>();

            foreach (var item in wb.Sheets)
            {
                if (item is Worksheet ws)
                {
                    mah.References.Add(ws);

                    foreach (ListObject lo in ws.ListObjects)
                    {
                        mah.References.Add(lo);
                        // Only tables backed by a plain cell range are included; list objects with
                        // other source types are skipped.
                        if (lo.SourceType == XlListObjectSourceType.xlSrcRange)
                        {
                            var table = CreateTableData(lo, mah);
                            table.OwnerSheet = ws.Name;
                            result.Add(table);
                        }
                    }

                    // Pivot tables are included only when TableStyle2 returns a style, and the
                    // entry is named after that style rather than after the pivot table.
                    foreach (PivotTable pt in ws.PivotTables(Type.Missing))
                    {
                        TableStyle ts = pt.TableStyle2;
                        if (ts != null)
                        {
                            result.Add(new MsExcelTableData
                            {
                                OwnerSheet = ws.Name,
                                Name = ts.Name,
                                StyleData = CreateTableStyleData(ts, mah)
                            });
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the source workbook to the target path in XML Spreadsheet format; the source is
        /// opened read-only and closed unsaved. Exceptions are swallowed, so a failed save leaves
        /// no trace for the caller.
        /// </summary>
        public void SaveToXml(IUrl sourceUrl, IUrl targetUrl)
        {
            Workbook wb = null;

            Trace.WriteLine("Saving to xml.");
            using var mah = new MsExcelApplicationHandle();
            try
            {
                Workbooks wbooks;
                mah.References.Add(wbooks = mah.Application.Workbooks);
                mah.References.Add(
                    wb = wbooks.Open(sourceUrl.ToFileSystemPath(), false, true));
                // Only the file name, format and access mode are given; every other SaveAs
                // argument is left missing, so Excel uses its own defaults.
                wb.SaveAs(targetUrl.ToFileSystemPath(), XlFileFormat.xlXMLSpreadsheet, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                wb.Close(false);
            }
            catch (Exception)
            {
                wb?.Close(false);
            }
        }
    }
}
