/*
 * Runs the workbook import, the term-mapping and import-wizard dialogs and the run listing and
 * replacing commands through Program.Run, then reads the written topics, TOCs, style sheets and
 * workbook copies back; some tests call the importer's helpers and the wrapper loader directly.
 * Each test gets a fresh folder under the temp path that holds its workbooks, a registry folder
 * and the project under out/Orchard. The constructor creates that folder, and Dispose restores
 * Registry.Folder before deleting it. Workbook builds the shared test workbook in two passes:
 * first with ClosedXML for the cells and the table, then with the Open XML SDK to add the table
 * style. Tests read the printed text from a ConsoleOutput kept open around each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Cli.Catapult;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using TELTATRO.AppKit;
using TELTATRO.CatapultMsExcelImportKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.MsExcelInteropKit;
using TELTATRO.MsExcelKit;
using Xunit;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Catapult.Tests
{
    [Collection("Console")]
    public class ExcelImportTests : IDisposable
    {
        /// <summary>
        /// Unique per test, so one test's project or leftovers never meet another's.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "xl-" + Guid.NewGuid().ToString("N"));
        private readonly string _registry = Registry.Folder;

        public ExcelImportTests()
        {
            Directory.CreateDirectory(_dir);
            // The registry folder is only named here, inside the test folder, so deleting that
            // folder also removes anything written to the registry.
            Registry.Folder = Path.Combine(_dir, "registry");
        }

        public void Dispose()
        {
            Registry.Folder = _registry;
            // A file still held open makes the delete throw IOException; the cleanup swallows it
            // so the test's result doesn't depend on it.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The project file sits in a folder of its own name, which a new project requires (see
        /// ANewProjectOutsideAFolderOfItsNameIsRefused).
        /// </summary>
        private string Project => Path.Combine(_dir, "out", "Orchard", "Orchard.flprj");

        private string Output(string relative) => Path.Combine(_dir, "out", "Orchard", relative);

        /// <summary>
        /// Returns the program's exit code; the caller reads the printed text from the console
        /// object it keeps open around the call.
        /// </summary>
        private static int Run(ConsoleOutput console, params string[] args)
        {
            return new Program().Run(args);
        }

        /// <summary>
        /// A workbook: "Prices" (a header row, a price as 0.00, a hidden row and column, a merged
        /// title, a table with the workbook's own table style "Orchard") and "Notes".
        /// </summary>
        private string Workbook(string name = "Fruit.xlsx")
        {
            // The resulting workbook: Prices, with the headers Fruit, Code and Price and the rows
            // Apple 1.50, Pear 2.50 and Plum 3.50 in 0.00; Plum's row 4 and the Code column are
            // hidden, a table PriceList covers A1:C4 and a text is merged over A6:C6. A second
            // sheet, Notes, holds one note.
            string path = Path.Combine(_dir, name);
            using (var book = new XLWorkbook())
            {
                var prices = book.Worksheets.Add("Prices");
                prices.Cell(1, 1).Value = "Fruit";
                prices.Cell(1, 2).Value = "Code";
                prices.Cell(1, 3).Value = "Price";
                string[] fruit = { "Apple", "Pear", "Plum" };
                for (int i = 0; i < fruit.Length; i++)
                {
                    prices.Cell(i + 2, 1).Value = fruit[i];
                    prices.Cell(i + 2, 2).Value = "X" + i;
                    prices.Cell(i + 2, 3).Value = 1.5 + i;
                    prices.Cell(i + 2, 3).Style.NumberFormat.Format = "0.00";
                }
                prices.Range("A1:C4").CreateTable("PriceList");
                prices.Row(4).Hide();
                prices.Column(2).Hide();
                prices.Cell(6, 1).Value = "Season total";
                prices.Range("A6:C6").Merge();
                book.Worksheets.Add("Notes").Cell(1, 1).Value = "Picked in autumn";
                book.SaveAs(path);
            }
            // Second pass: any existing differential formats and table styles are dropped, so the
            // three formats inserted below get indexes 0, 1 and 2, which the style elements'
            // FormatId values refer to.
            using (var document = SpreadsheetDocument.Open(path, true))
            {
                var stylesheet = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
                stylesheet.DifferentialFormats?.Remove();
                stylesheet.TableStyles?.Remove();
                // Index 0 fills the whole table with FFEEDD, index 1 makes the header row bold on
                // 336699, and index 2 fills the first row stripe with FFF0CC.
                var formats = new X.DifferentialFormats(
                    Fill("FFEEDD"), new X.DifferentialFormat(new X.Font(new X.Bold()), new X.Fill(new X.PatternFill(new X.BackgroundColor { Rgb = "FF336699" }) { PatternType = X.PatternValues.Solid })), Fill("FFF0CC"));
                var styles = new X.TableStyles(new X.TableStyle(
                    new X.TableStyleElement { Type = X.TableStyleValues.WholeTable, FormatId = 0 },
                    new X.TableStyleElement { Type = X.TableStyleValues.HeaderRow, FormatId = 1 },
                    new X.TableStyleElement { Type = X.TableStyleValues.FirstRowStripe, FormatId = 2 }) { Name = "Orchard", Pivot = false });
                // The formats go right after cellStyles and the table styles right after the
                // formats, which is the element order the spreadsheet stylesheet schema requires.
                stylesheet.InsertAfter(formats, stylesheet.CellStyles);
                stylesheet.InsertAfter(styles, formats);
                stylesheet.Save();
                // Single, because the workbook has exactly one table, PriceList; its style name is
                // pointed at the new Orchard style.
                var table = document.WorkbookPart.WorksheetParts.SelectMany(part => part.TableDefinitionParts).Single().Table;
                table.TableStyleInfo.Name = "Orchard";
                table.Save();
            }
            return path;
        }

        private static X.DifferentialFormat Fill(string rgb)
        {
            // The colour gets an FF prefix, making it a fully opaque ARGB value.
            return new X.DifferentialFormat(new X.Fill(new X.PatternFill(new X.BackgroundColor { Rgb = "FF" + rgb }) { PatternType = X.PatternValues.Solid }));
        }

        private static string ReadAll(string folder, string pattern)
        {
            // Joins the text of every matching file in the folder and its subfolders, so a check
            // needn't know which file holds a rule.
            return string.Concat(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        [Fact]
        public void ImportsAWorkbookThroughAsposeCellsAndReimportsIt()
        {
            string book = Workbook();
            using (var console = new ConsoleOutput())
            {
                // Office/DontUseExcel=true selects the wrapper the output names as Aspose.Cells.
                Assert.Equal(0, Run(console, "import", "excel", book, "--project", Project, "--new", "Office/DontUseExcel=true"));
                Assert.Contains("Aspose.Cells (007)", console.Out);
            }

            // Pear's 2.5 shows in its cell format 0.00. Plum (hidden row 4) and the code X0
            // (hidden column B) are left out by default. The merged A6:C6 becomes one cell
            // spanning 3 columns, and the table carries its style.
            string prices = File.ReadAllText(Output("Content/Fruit/Prices.htm"));
            Assert.Contains(">2.50<", prices);
            Assert.DoesNotContain("Plum", prices);
            Assert.DoesNotContain("X0", prices);
            Assert.Contains("colspan=\"3\"", prices);
            Assert.Contains("mc-table-style", prices);
            Assert.Contains("Picked in autumn", File.ReadAllText(Output("Content/Fruit/Notes.htm")));
            // The whole-table fill of differential format 0 ends up in a table style sheet.
            Assert.Contains("background-color: #FFEEDD", ReadAll(Output("Content/Resources/TableStyles"), "*.css"));
            var toc = new XmlDocument();
            toc.Load(Directory.GetFiles(Output("Project/TOCs"), "*.fltoc").Single());
            // One TOC entry per sheet, in sheet order, in a folder named after the workbook.
            Assert.Equal(new[] { "/Content/Fruit/Prices.htm", "/Content/Fruit/Notes.htm" }, toc.DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("Link")));

            // The import file written by the first run; importing it again rereads the changed
            // workbook without --new.
            string importFile = Output("Project/Imports/Fruit.flimpxls");
            using (var changed = new XLWorkbook(book))
            {
                changed.Worksheet("Notes").Cell(1, 1).Value = "Picked in spring";
                changed.Save();
            }
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", importFile, "--project", Project));
            Assert.Contains("Picked in spring", File.ReadAllText(Output("Content/Fruit/Notes.htm")));
        }

        [Fact]
        public void ImportsThroughExcelWhenItIsToBeUsed()
        {
            string book = Workbook();
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, Run(console, "import", "excel", book, "--project", Project, "--new", "PersistFirstRowAsHeader=true"));
                Assert.Contains("Excel (021)", console.Out);
            }
            string prices = File.ReadAllText(Output("Content/Fruit/Prices.htm"));
            // With the first row kept as the header, it is written with th cells. The first data
            // row, Apple, opens the body under the class Body-Body1, and the header row's fill
            // 336699 from format 1 reaches the CSS.
            Assert.Contains("<th", prices);
            Assert.Contains(">1.50<", prices);
            Assert.Matches("Body-Body1\">\\s*<td[^>]*>Apple<", prices);
            Assert.Contains("background-color: #336699", ReadAll(Output("Content/Resources/TableStyles"), "*.css"));
        }

        [Fact]
        public void TheRowLimitPutsEveryRowIntoOneChunk()
        {
            // 21 one-cell rows, Row 1 to Row 21.
            string path = Path.Combine(_dir, "Rows.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Rows");
                for (int row = 1; row <= 21; row++)
                    sheet.Cell(row, 1).Value = "Row " + row;
                book.SaveAs(path);
            }
            // Chunks of 10 rows; a kept header is the first of each chunk's 10.
            var expected = new Dictionary<string, string>
            {
                ["false"] = "1 2 3 4 5 6 7 8 9 10|11 12 13 14 15 16 17 18 19 20|21",
                ["true"] = "1 2 3 4 5 6 7 8 9 10|1 11 12 13 14 15 16 17 18 19|1 20 21"
            };
            // Each setting imports into its own project. The topics are sorted by ordinal name,
            // each topic's row numbers are joined with blanks, and the chunks are separated by |.
            // Without a kept header, 21 rows split into 10, 10 and 1. With one, row 1 takes the
            // first of each chunk's 10 places, giving 1-10, then 1 with 11-19, then 1 with 20-21.
            foreach (var persist in expected)
            {
                string project = Path.Combine(_dir, persist.Key, "Rows", "Rows.flprj");
                using (var console = new ConsoleOutput())
                    Assert.Equal(0, Run(console, "import", "excel", path, "--project", project, "--new", "Office/DontUseExcel=true", "LimitRows=true", "LimitRowsCount=10", "PersistFirstRowAsHeader=" + persist.Key));
                var chunks = Directory.GetFiles(Path.Combine(_dir, persist.Key, "Rows", "Content", "Rows"), "*.htm").OrderBy(file => file, StringComparer.Ordinal).Select(File.ReadAllText);
                Assert.Equal(persist.Value, string.Join("|", chunks.Select(chunk => string.Join(" ", Regex.Matches(chunk, ">Row (\\d+)<").Cast<Match>().Select(match => match.Groups[1].Value)))));
            }
        }

        [Fact]
        public void EveryRowOfTheChunksKeepsItsOwnFormat()
        {
            // 24 amounts in rows 2 to 25, each worth its row number plus 0.25: even rows use 0.000
            // (row 2 gives 2.250) and odd rows use #,##0 (row 3's 3.25 gives 3).
            string path = Path.Combine(_dir, "Ledger.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Ledger");
                sheet.Cell(1, 1).Value = "Amount";
                for (int row = 2; row <= 25; row++)
                {
                    sheet.Cell(row, 1).Value = row + 0.25;
                    sheet.Cell(row, 1).Style.NumberFormat.Format = row % 2 == 0 ? "0.000" : "#,##0";
                }
                book.SaveAs(path);
            }
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", path, "--project", Project, "--new", "Office/DontUseExcel=true", "LimitRows=true", "LimitRowsCount=10", "PersistFirstRowAsHeader=true"));
            // Rows 2-10, 11-19 and 20-25, alternating formats: a row in another row's format shows.
            var chunks = Directory.GetFiles(Output("Content/Ledger"), "*.htm").OrderBy(file => file, StringComparer.Ordinal).Select(File.ReadAllText);
            // The expected text is 2.250 3 4.250 5 and so on up to 25, read across all chunks in
            // file order; the header Amount doesn't match the digit pattern.
            Assert.Equal(string.Join(" ", Enumerable.Range(2, 24).Select(row => row % 2 == 0 ? row + ".250" : row.ToString())),
                string.Join(" ", chunks.SelectMany(chunk => Regex.Matches(chunk, ">([\\d.]+)<").Cast<Match>().Select(match => match.Groups[1].Value))));
        }

        [Fact]
        public void SameNamedSheetsAndTableStylesOfSeveralWorkbooksKeepTheirOwnFiles()
        {
            // Both workbooks have the sheets Prices (a table in the style "Orchard") and Notes.
            string harvest = Workbook("Harvest.xlsx"), crop = Workbook("Crop.xlsx");
            string output;
            using (var console = new ConsoleOutput())
            {
                // Both workbooks go into one project, whose TOC is named after the first workbook,
                // Harvest.
                Assert.Equal(0, Run(console, "import", "excel", harvest, crop, "--project", Project, "--new", "Office/DontUseExcel=true"));
                output = console.Out;
            }
            var toc = new XmlDocument();
            toc.Load(Output("Project/TOCs/Harvest.fltoc"));
            var links = toc.DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("Link")).ToList();
            // The second workbook's same-named sheets get the suffix _1 in the same folder, and
            // every linked topic must exist.
            Assert.Equal(new[] { "/Content/Harvest/Prices.htm", "/Content/Harvest/Notes.htm", "/Content/Harvest/Prices_1.htm", "/Content/Harvest/Notes_1.htm" }, links);
            Assert.All(links, link => Assert.True(File.Exists(Output(link.Substring(1)))));
            // Each entry names a topic, its table style sheet and the workbook that style sheet
            // mentions; the second workbook's Orchard style gets Orchard_1.css.
            foreach (var topic in new[] { "Prices.htm|Orchard.css|Harvest.xlsx", "Prices_1.htm|Orchard_1.css|Crop.xlsx" }.Select(t => t.Split('|')))
            {
                Assert.Contains("url('../Resources/TableStyles/" + topic[1] + "')", File.ReadAllText(Output("Content/Harvest/" + topic[0])));
                Assert.Contains(topic[2], File.ReadAllText(Output("Content/Resources/TableStyles/" + topic[1])));
            }
            // Output lines indented by two blanks list the written files relative to the project
            // folder; each listed file must exist.
            var listed = output.Split('\n').Where(line => line.StartsWith("  ")).Select(line => line.Trim()).ToList();
            Assert.Contains("Content/Resources/TableStyles/Orchard.css", listed);
            Assert.All(listed, file => Assert.True(File.Exists(Output(file)), file));
        }

        [Fact]
        public void AnImportKeepsTheProjectsFilesAndAReimportReplacesTheLastOnes()
        {
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", Workbook("Orchard.xlsx"), "--project", Project, "--new", "Office/DontUseExcel=true"));
            Directory.CreateDirectory(Output("Content/Fruit"));
            File.WriteAllText(Output("Content/Fruit/Prices.htm"), "<html><body><p>Written by hand</p></body></html>");
            string book = Workbook();
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", book, "--project", Project));
            // The import leaves the hand-written topic alone and writes Prices_1.htm, which its
            // TOC links to.
            Assert.Contains("Written by hand", File.ReadAllText(Output("Content/Fruit/Prices.htm")));
            Assert.Contains("Apple", File.ReadAllText(Output("Content/Fruit/Prices_1.htm")));
            Assert.Contains("/Content/Fruit/Prices_1.htm", File.ReadAllText(Output("Project/TOCs/Fruit.fltoc")));

            // The workbook loses its sheet Notes; a topic of the last import was changed since
            // (the confirmation lists it, and Replace is pressed).
            using (var changed = new XLWorkbook(book))
            {
                changed.Worksheet("Notes").Delete();
                changed.Save();
            }
            // A topic of the last import is edited; the reimport replaces it with fresh content.
            File.WriteAllText(Output("Content/Fruit/Prices_1.htm"), "<html><body><p>Changed</p></body></html>");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", Output("Project/Imports/Fruit.flimpxls"), "--project", Project));
            // Notes.htm, written by the last import, goes with the deleted sheet, while the
            // hand-written Prices.htm, which that import didn't write, stays.
            Assert.False(File.Exists(Output("Content/Fruit/Notes.htm")));
            Assert.Contains("Apple", File.ReadAllText(Output("Content/Fruit/Prices_1.htm")));
            Assert.Contains("Written by hand", File.ReadAllText(Output("Content/Fruit/Prices.htm")));
        }

        [Fact]
        public void AFailedImportLeavesNoConversionBesideTheWorkbook()
        {
            using (var console = new ConsoleOutput())
            {
                // An unknown value for SaveChartsAsType makes the import fail with exit code 1,
                // and the error names that value.
                Assert.Equal(1, Run(console, "import", "excel", Workbook(), "--project", Project, "--new", "Office/DontUseExcel=true", "SaveChartsAsType=Foo"));
                Assert.Contains("'Foo'", console.Error);
            }
            // Only the workbook's own folder, not its subfolders, is searched for a leftover XML
            // conversion.
            Assert.Empty(Directory.GetFiles(_dir, "*.xml"));
        }

        [Fact]
        public void ExcludedSheetsRowsAndColumnsAreLeftOut()
        {
            string book = Workbook();
            // Two filters joined by |, each the workbook path followed by a query: one excludes
            // the sheet Notes, the other excludes row 2 and column 3 of Prices.
            string filters = book + "?Worksheets=Notes|" + book + "?Worksheet=Prices&RowNumbers=2&ColumnNumbers=3";
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "excel", book, "--project", Project, "--new", "Office/DontUseExcel=true", "ImportHiddenRowsColumns=true", "ExclusionFilters=" + filters));
            string prices = File.ReadAllText(Output("Content/Fruit/Prices.htm"));
            Assert.DoesNotContain("Apple", prices);
            Assert.DoesNotContain("2.50", prices);
            Assert.Contains("Plum", prices);
            Assert.Contains("X1", prices);
            Assert.False(File.Exists(Output("Content/Fruit/Notes.htm")));
        }

        [Fact]
        public void ANewProjectOutsideAFolderOfItsNameIsRefused()
        {
            using (var console = new ConsoleOutput())
            {
                // The project file's folder is A, not Orchard, so the new project is refused, and
                // nothing may be created, not even the out folder.
                Assert.Equal(1, Run(console, "import", "excel", Workbook(), "--project", Path.Combine(_dir, "out", "A", "Orchard.flprj"), "--new"));
                Assert.Contains("Orchard.flprj", console.Error);
            }
            Assert.False(Directory.Exists(Path.Combine(_dir, "out")));
        }

        [Fact]
        public void AFileThatIsNoWorkbookIsReported()
        {
            string bad = Path.Combine(_dir, "Broken.xlsx");
            // Plain text under a .xlsx name.
            File.WriteAllText(bad, "not a workbook");
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(1, Run(console, "import", "excel", bad, "--project", Project, "--new", "Office/DontUseExcel=true"));
                Assert.Contains("Error converting the following document", console.Error);
            }
        }

        [Fact]
        public void TheTermMappingDialogMapsTheHeaderColumns()
        {
            string path = Path.Combine(_dir, "Terms.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Terms");
                // The header cells decide the mapping: a language name makes column A the term
                // column for that language, and Definition makes column B a definition for all
                // languages.
                sheet.Cell(1, 1).Value = "English (United States)";
                sheet.Cell(1, 2).Value = "Definition";
                sheet.Cell(2, 1).Value = "apple";
                sheet.Cell(2, 2).Value = "a fruit";
                book.SaveAs(path);
            }
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, Run(console, "dialog", "excel-term-mapping", path));
                Assert.Contains("A=Term:English (United States)", console.Out);
                Assert.Contains("B=Definition:All", console.Out);
            }
        }

        [Fact]
        public void RunsAreListedAndReplacedInACopy()
        {
            string path = Path.Combine(_dir, "Texts.xlsx"), copy = Path.Combine(_dir, "Texts.de.xlsx"), translations = Path.Combine(_dir, "de.txt");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Greetings");
                sheet.Cell(1, 1).Value = "Hello";
                sheet.Cell(2, 1).Value = 42;
                sheet.Cell(1, 2).Value = "Goodbye";
                book.SaveAs(path);
            }
            using (var console = new ConsoleOutput())
            {
                // Runs are numbered from 1: the two text cells first, then the sheet name; the
                // number 42 isn't listed.
                Assert.Equal(0, Run(console, "excel", "runs", path));
                Assert.Equal(new[] { "1\tcell\tHello", "2\tcell\tGoodbye", "3\tcell\tGreetings" }, console.Out.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            // Each line holds a run number and a translation separated by a tab. Run 2 has no
            // line, so Goodbye stays, and run 3 renames the sheet.
            File.WriteAllText(translations, "1\tHallo\n3\tGrüße\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "excel", "replace", path, translations, copy));
            // The copy carries the translations, and the numeric cell keeps its value.
            using (var book = new XLWorkbook(copy))
            {
                var sheet = book.Worksheet(1);
                Assert.Equal("Grüße", sheet.Name);
                Assert.Equal("Hallo", sheet.Cell(1, 1).GetString());
                Assert.Equal("Goodbye", sheet.Cell(1, 2).GetString());
                Assert.Equal(42, sheet.Cell(2, 1).GetDouble());
            }
        }

        [Fact]
        public void PageHeadersAndFootersAreListed()
        {
            string path = Path.Combine(_dir, "Paged.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Prices");
                sheet.PageSetup.Header.Center.AddText("Orchard prices");
                sheet.PageSetup.Footer.Right.AddText("Page end");
                book.SaveAs(path);
            }
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, Run(console, "excel", "runs", path));
                // Header and footer texts are listed as runs of their own kinds, each wrapped in
                // an element with an empty Format attribute.
                Assert.Contains("1\theader\t<Header Format=\"\">Orchard prices</Header>", console.Out);
                Assert.Contains("2\tfooter\t<Footer Format=\"\">Page end</Footer>", console.Out);
            }
        }

        [Fact]
        public void CommentsAreReplacedInTheCopy()
        {
            string path = Path.Combine(_dir, "Notes.xlsx"), copy = Path.Combine(_dir, "Notes.de.xlsx"), translations = Path.Combine(_dir, "de.txt");
            using (var book = new XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Notes");
                sheet.Cell(1, 1).Value = "Apple";
                sheet.Cell(1, 1).GetComment().AddText("Checked");
                sheet.Cell(2, 1).Value = "Pear";
                sheet.Cell(2, 1).GetComment().AddText("Ripe");
                book.SaveAs(path);
            }
            // Run 2 here is the first cell's comment; only that comment changes, and Pear's
            // comment keeps its text.
            File.WriteAllText(translations, "2\tGeprüft\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "excel", "replace", path, translations, copy));
            using (var book = new XLWorkbook(copy))
            {
                Assert.Equal("Geprüft", book.Worksheet(1).Cell(1, 1).GetComment().Text);
                Assert.Equal("Ripe", book.Worksheet(1).Cell(2, 1).GetComment().Text);
            }
        }

        [Fact]
        public void ColumnLettersOfTheThreeHelpers()
        {
            var common = new MsExcelImporter.CommonTableFunctions();
            // Column first, then row: column 28 is AB (the 26 single letters, then AA for 27), and
            // the row is 7.
            Assert.Equal("A3", common.Reference(1, 3));
            Assert.Equal("AB7", common.Reference(28, 7));
            Assert.Equal("AB", ExcelTermMappingDialog.GetColNameFromIndex(28));
            Assert.Equal(28, ExcelTermMappingDialog.GetColNumberFromName("AB"));
            // Column numbers start at 1, and 0 gives an empty name.
            Assert.Equal("", ExcelTermMappingDialog.GetColNameFromIndex(0));
        }

        [Fact]
        public void NumberFormatsFollowTheWorkbook()
        {
            // Formats are keyed by sheet S and then two indexes, looked up in the same order as
            // Format's sheet and index arguments.
            var common = new MsExcelImporter.CommonTableFunctions
            {
                Formats = new Dictionary<string, Dictionary<int, Dictionary<int, string>>>
                {
                    ["S"] = new Dictionary<int, Dictionary<int, string>> { [1] = new Dictionary<int, string> { [1] = "0.00", [2] = "# ?/?", [3] = "m/d/yy", [4] = "General", [5] = "0%" } }
                }
            };
            // 0.00 pads to two decimals, # ?/? writes a mixed fraction, m/d/yy gives month 1, day
            // 5 and year 24, General leaves the value as it is, and 0% multiplies by 100.
            Assert.Equal("3.50", common.Format("Number", "S", 1, 1, "3.5"));
            Assert.Equal("1 1/4", common.Format("Number", "S", 1, 2, "1.25"));
            Assert.Equal("1/5/24", common.Format("DateTime", "S", 1, 3, "2024-01-05T00:00:00.000"));
            Assert.Equal("7.25", common.Format("Number", "S", 1, 4, "7.25"));
            Assert.Equal("25%", common.Format("Number", "S", 1, 5, "0.25"));
        }

        [Fact]
        public void DatesKeepTheirMonth()
        {
            var common = new MsExcelImporter.CommonTableFunctions
            {
                Formats = new Dictionary<string, Dictionary<int, Dictionary<int, string>>>
                {
                    ["S"] = new Dictionary<int, Dictionary<int, string>> { [1] = new Dictionary<int, string> { [1] = "yyyy\\-mm\\-dd", [2] = "yyyy\\-m\\-d" } }
                }
            };
            // mm next to yyyy and dd means month, not minute, so July stays 07. A single m gives
            // 12 and a single d gives 5 without leading zeros, and the backslash keeps the dash as
            // a literal.
            Assert.Equal("2023-07-01", common.Format("DateTime", "S", 1, 1, "2023-07-01T00:00:00.000"));
            Assert.Equal("2024-12-5", common.Format("DateTime", "S", 1, 2, "2024-12-05T00:00:00.000"));
        }

        [Fact]
        public void TheSettingPicksTheWrapper()
        {
            // true selects the Aspose wrapper and false the Interop wrapper; the last check
            // expects a new enough Excel on the machine that runs the tests.
            Assert.IsType<MsExcelAsposeWrapper>(ComponentLoader.TryLoadMsExcelWrapper(true));
            Assert.IsType<MsExcelInteropWrapper>(ComponentLoader.TryLoadMsExcelWrapper(false));
            Assert.True(new MsExcelInteropWrapper().IsMinimumVersionInstalled);
        }

        [Fact]
        public void TheWizardChecksForExcelScansTheWorkbookAndShowsItsSheets()
        {
            string path = Workbook();
            using (var console = new ConsoleOutput())
            {
                // The wizard shows its Source Files page, scans the workbook, and lists both
                // sheets, checked, on the Filters page.
                Assert.Equal(0, Run(console, "dialog", "excel-import", path, "Office/DontUseExcel=true"));
                Assert.Contains("Page: Source Files", console.Out);
                Assert.Contains("Scanned: ", console.Out);
                Assert.Contains("Page: Filters", console.Out);
                Assert.Contains("[x] Worksheet : Prices", console.Out);
                Assert.Contains("[x] Worksheet : Notes", console.Out);
            }
        }
    }
}
