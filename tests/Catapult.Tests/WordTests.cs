/*
 * Runs the program's word commands (convert, runs, replace and language) on .docx files that the
 * helpers build in a per-instance temporary folder, and reads the results back with the Open XML
 * SDK. Docx and LinkDocx write the inputs, TextRun turns tab characters into TabChar elements, and
 * Paragraphs flattens each body paragraph to a string so outputs compare as plain text. The runs
 * command prints tagged units and writes a skeleton document; the replace tests feed edited units
 * back together with that skeleton, so runs must come before replace.
 */
using System;
using System.IO;
using System.Linq;
using Cli.Catapult;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other.
    /// </summary>
    [Collection("Console")]
    public class WordTests : CommandTests, IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own folder and can reuse
        /// names such as in.docx.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "word-" + Guid.NewGuid().ToString("N"));

        public WordTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored, so a file still held open does not fail
            // the test during cleanup.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Puts a TabChar between the tab-separated pieces, so "Second\tline" becomes Text Second,
        /// TabChar, Text line. The properties are appended first because they must lead a run's
        /// children.
        /// </summary>
        private static Run TextRun(string text, RunProperties properties = null)
        {
            var run = new Run();
            if (properties != null)
                run.AppendChild(properties);
            var parts = text.Split('\t');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                    run.AppendChild(new TabChar());
                // Preserve keeps the edge blanks of pieces such as "Hello " and " secret".
                run.AppendChild(new Text(parts[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
            return run;
        }

        /// <summary>
        /// A German document: a paragraph with a bold word, one with a tab, one with hidden text, a table.
        /// </summary>
        private string Docx(string name)
        {
            string path = Path.Combine(_dir, name);
            using (var word = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                // Each run gets its own clone of this element, since an Open XML element can have
                // only one parent.
                var german = new Languages { Val = "de-DE" };
                // The second run of the third paragraph is hidden by Vanish, and the table has one
                // row of two cells, Apple and February.
                word.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(TextRun("Hello ", new RunProperties(german.CloneNode(true))), TextRun("world", new RunProperties(new Bold(), german.CloneNode(true)))),
                    new Paragraph(TextRun("Second\tline", new RunProperties(german.CloneNode(true)))),
                    new Paragraph(TextRun("Visible", new RunProperties(german.CloneNode(true))), TextRun(" secret", new RunProperties(new Vanish(), german.CloneNode(true)))),
                    new Table(new TableRow(new TableCell(new Paragraph(TextRun("Apple", new RunProperties(german.CloneNode(true))))), new TableCell(new Paragraph(TextRun("February", new RunProperties(german.CloneNode(true)))))))));
            }
            return path;
        }

        /// <summary>
        /// A paragraph with a hyperlink, one with an underlined run holding a soft break.
        /// </summary>
        private string LinkDocx(string name)
        {
            string path = Path.Combine(_dir, name);
            using (var word = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                var main = word.AddMainDocumentPart();
                // The id rIdGuide ties the Hyperlink element below to this external target.
                main.AddHyperlinkRelationship(new Uri("https://example.org/guide"), true, "rIdGuide");
                // Text, Break, Text in one underlined run make a soft line break inside that run.
                main.Document = new Document(new Body(
                    new Paragraph(TextRun("Read "), new Hyperlink(TextRun("the guide")) { Id = "rIdGuide" }, TextRun(" first.")),
                    new Paragraph(new Run(new RunProperties(new Underline { Val = UnderlineValues.Single }), new Text("One"), new Break(), new Text("two")))));
            }
            return path;
        }

        /// <summary>
        /// The paragraphs' text: tabs, soft breaks as \v, field characters as '|'.
        /// </summary>
        private static string[] Paragraphs(string docx)
        {
            // Only paragraphs directly in the body are read, so table text is left out; Text, tab,
            // break and field characters are mapped, everything else drops out, and a hyperlink's
            // run text still appears.
            using (var word = WordprocessingDocument.Open(docx, false))
                return word.MainDocumentPart.Document.Body.Elements<Paragraph>()
                    .Select(p => string.Concat(p.Descendants().Select(e => e is Text t ? t.Text : e is TabChar ? "\t" : e is Break ? "\v" : e is FieldChar ? "|" : string.Empty))).ToArray();
        }

        [Fact]
        public void ConvertsToHtmlRtfAndDocx()
        {
            // The input name has non-ASCII letters and a space, and the RTF output reuses it, so
            // convert must handle both in paths.
            string input = Docx("Grüße Datei.docx"), html = Path.Combine(_dir, "out.htm"), docx = Path.Combine(_dir, "out.docx"), rtf = Path.Combine(_dir, "Grüße Datei.rtf");
            Assert.Equal(0, Run("word", "convert", input, html).ExitCode);
            string text = File.ReadAllText(html);
            // Bold comes out as an inline span style, and the hidden run's text is left out of the
            // HTML.
            Assert.Contains("<span style=\"font-weight:bold;\">world</span>", text);
            Assert.Contains("<td><p>Apple</p>", text);
            Assert.DoesNotContain("secret", text);

            Assert.Equal(0, Run("word", "convert", input, docx).ExitCode);
            // The docx output still holds the hidden text, and Paragraphs reads Text elements
            // whether hidden or not.
            Assert.Equal(new[] { "Hello world", "Second\tline", "Visible secret" }, Paragraphs(docx));
            using (var word = WordprocessingDocument.Open(docx, false))
                Assert.Equal("Apple", word.MainDocumentPart.Document.Body.Elements<Table>().Single().Descendants<Text>().First().Text);

            // An RTF reader reads the runs' text without blanks of their own.
            Assert.Equal(0, Run("word", "convert", input, rtf).ExitCode);
            // RichTextBox parses the RTF; empty lines are dropped, each table cell comes out as
            // its own line, and the hidden text is absent.
            using (var reader = new System.Windows.Forms.RichTextBox { Rtf = File.ReadAllText(rtf) })
                Assert.Equal(new[] { "Hello world", "Second\tline", "Visible", "Apple", "February" }, reader.Lines.Where(l => l.Length > 0));
        }

        [Fact]
        public void ListsFormattedRunsAsTaggedUnitsAndLeavesTheirIdsInTheSkeleton()
        {
            string skeleton = Path.Combine(_dir, "skeleton.docx");
            var listed = Run("word", "runs", Docx("in.docx"), skeleton);
            Assert.True(listed.ExitCode == 0, listed.Out + listed.Error);
            // Lines are split on newline and a trailing carriage return removed, so the check
            // holds with either line ending.
            var lines = listed.Out.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
            // Each line is a unit number, a tab and the text with formatting as tags: the bold run
            // as a span, the tab as <tab />, the hidden run as a run of type hidden; the two table
            // cells become units 3 and 4.
            Assert.Equal(new[]
            {
                "0\tHello <span rid=\"2\" style=\"font-weight:bold;\">world</span>",
                "1\tSecond<tab />line",
                "2\tVisible<run rid=\"2\" type=\"hidden\"> secret</run>",
                "3\tApple",
                "4\tFebruary",
            }, lines);
            // Each run's text is its unit's id; the formatting stays on the runs.
            Assert.Equal(new[] { "##0####0##", "##1##", "##2####2##" }, Paragraphs(skeleton));
        }

        [Fact]
        public void WritesTranslationsBackWithTheirFormatting()
        {
            string skeleton = Path.Combine(_dir, "skeleton.docx"), output = Path.Combine(_dir, "de.docx");
            Assert.Equal(0, Run("word", "runs", Docx("in.docx"), skeleton).ExitCode);
            string translations = Path.Combine(_dir, "de.txt");
            // The translations keep the runs command's format, one unit per line with its tags, so
            // replace can restore each run's formatting.
            File.WriteAllText(translations, "0\tHallo <span rid=\"2\" style=\"font-weight:bold;\">Welt</span>\n1\tZweite<tab />Zeile\n2\tSichtbar<run rid=\"2\" type=\"hidden\"> geheim</run>\n3\tApfel\n4\tFebruar\n");

            var replaced = Run("word", "replace", skeleton, translations, output);
            Assert.True(replaced.ExitCode == 0, replaced.Out + replaced.Error);
            Assert.Equal(new[] { "Hallo Welt", "Zweite\tZeile", "Sichtbar geheim" }, Paragraphs(output));
            using (var word = WordprocessingDocument.Open(output, false))
            {
                var runs = word.MainDocumentPart.Document.Body.Elements<Paragraph>().First().Elements<Run>().ToList();
                // The first paragraph must again be a plain run then a bold one; a Bold element
                // without Val counts as bold, since an Open XML on/off property with no value is
                // on.
                Assert.Equal(new[] { false, true }, runs.Select(r => r.RunProperties?.Bold != null && (r.RunProperties.Bold.Val == null || r.RunProperties.Bold.Val.Value)));
                Assert.Equal("Apfel", word.MainDocumentPart.Document.Body.Elements<Table>().Single().Descendants<Text>().First().Text);
            }
        }

        [Fact]
        public void ConvertsUnderlinesAndSoftBreaksAndLeavesNoFileWhenRefused()
        {
            string input = LinkDocx("in.docx"), docx = Path.Combine(_dir, "out.docx"), xml = Path.Combine(_dir, "out.xml"), pdf = Path.Combine(_dir, "out.pdf");
            Assert.Equal(0, Run("word", "convert", input, docx).ExitCode);
            using (var word = WordprocessingDocument.Open(docx, false))
                Assert.Empty(new OpenXmlValidator().Validate(word));

            Assert.Equal(0, Run("word", "convert", input, xml).ExitCode);
            // The last w:r in the XML output is the underlined run; its children must stay in the
            // order properties, text, break, text.
            var run = System.Xml.Linq.XDocument.Load(xml).Descendants().Last(e => e.Name.LocalName == "r");
            Assert.Equal(new[] { "rPr", "t", "br", "t" }, run.Elements().Select(e => e.Name.LocalName));

            // Convert refuses PDF with exit code 1 and must leave no partial output file behind.
            Assert.Equal(1, Run("word", "convert", input, pdf).ExitCode);
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void TranslatesLinkTextsAndKeepsSoftBreaks()
        {
            string skeleton = Path.Combine(_dir, "skeleton.docx"), translations = Path.Combine(_dir, "de.txt"), output = Path.Combine(_dir, "de.docx");
            var listed = Run("word", "runs", LinkDocx("in.docx"), skeleton);
            // The hyperlink is printed as a field tag around its text, so the link text is
            // translated as part of the sentence.
            Assert.Contains("0\tRead <field fieldId=\"0\">the guide</field> first.", listed.Out);
            // String replacement on the printed units changes only the words, keeping every unit
            // number and tag intact.
            File.WriteAllText(translations, listed.Out.Replace("Read", "Lies").Replace("the guide", "die Anleitung").Replace("first", "zuerst").Replace("One", "Eins").Replace("two", "zwei"));

            Assert.Equal(0, Run("word", "replace", skeleton, translations, output).ExitCode);
            // The link comes back as a field: two field characters before its text and one after,
            // while the instruction is not a Text element and so does not show; the soft break
            // returns as \v.
            Assert.Equal(new[] { "Lies ||die Anleitung| zuerst.", "Eins\vzwei" }, Paragraphs(output));
        }

        [Fact]
        public void DetectsAndSetsTheLanguage()
        {
            string input = Docx("in.docx");
            // The document's runs are tagged de-DE, and the command reports the two-letter code
            // de.
            Assert.Contains("Language: de", Run("word", "language", input).Out);
            // Setting fr must rewrite every Languages element; the check compares only the first
            // two letters, so a region suffix may follow.
            Assert.Equal(0, Run("word", "language", input, "fr").ExitCode);
            Assert.Contains("Language: fr", Run("word", "language", input).Out);
            using (var word = WordprocessingDocument.Open(input, false))
                Assert.All(word.MainDocumentPart.Document.Body.Descendants<Languages>(), l => Assert.Equal("fr", l.Val.Value.Substring(0, 2)));
        }
    }
}
