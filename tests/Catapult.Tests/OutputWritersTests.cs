/*
 * Runs the catapult command line and the PPTX and SVG writers behind it from end to end. Each test
 * writes HTML or SVG input into a fresh temporary folder and converts it through Program.Run, the
 * Aspose-based draw context, the box layout saver or the SVG rasterizer. It then reopens the
 * output with the Open XML SDK, Aspose, GDI+ or raw bytes to check what was written. The
 * constructor creates the folder and the small PNG that Topic references, and Dispose removes the
 * folder again. Topic and Svg are shared inputs: one topic covers text runs, links, a styled box,
 * a table, an image and a page break.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Aspose.Slides;
using Cli.Catapult;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.PptxKit;
using TELTATRO.SvgKit;
using TELTATRO.XmlTextKit;
using TELTATRO.XmlTextPptxKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// Because this class is in the Console collection, xUnit does not run it in parallel with the
    /// other classes of that collection.
    /// </summary>
    [Collection("Console")]
    public class OutputWritersTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and fixed
        /// output names such as out.pptx never collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "writers-" + Guid.NewGuid().ToString("N"));

        public OutputWritersTests()
        {
            Directory.CreateDirectory(_dir);
            // logo.png is the 40 by 20 image that Topic's img element names by a relative path, so
            // the first slide has an image to embed.
            using (var bitmap = new Bitmap(40, 20))
                bitmap.Save(Path.Combine(_dir, "logo.png"), System.Drawing.Imaging.ImageFormat.Png);
        }

        public void Dispose()
        {
            // Deleting can fail while a file is still held open, and that failure is swallowed so
            // that cleanup never fails a test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Writes text to a file of that name in the test folder, overwriting any earlier one, and
        /// returns its full path.
        /// </summary>
        private string File(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The page-break-before paragraph makes Topic lay out as two slides, and the #more link
        /// points at that second-page paragraph. The absolute link and the image give the first
        /// slide a hyperlink relationship and an image part.
        /// </summary>
        private const string Topic = "<html><head><style>p.note { background-color: #FFFF00; border: 1pt solid black; }</style></head><body>"
            + "<h1>Welcome</h1><p>Prune <b>apple</b> trees. See <a href=\"https://example.org/trees\">the guide</a> or <a href=\"#more\">more</a>.</p>"
            + "<p class=\"note\">A note.</p><table><tr><td>Apple</td><td>February</td></tr></table><p><img src=\"logo.png\" alt=\"Logo\"/></p>"
            + "<p id=\"more\" style=\"page-break-before: always\">Second page.</p></body></html>";

        /// <summary>
        /// The root's 16px and the group's 150% give the text a relative size that the rasterizer
        /// rewrites, and the blue rect fills the whole 200 by 100 canvas.
        /// </summary>
        private const string Svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"100\" font-size=\"16px\">"
            + "<rect width=\"200\" height=\"100\" fill=\"#0000ff\"/><g style=\"font-size: 150%\"><text x=\"10\" y=\"40\">Hello <tspan>big</tspan> world</text></g></svg>";

        [Fact]
        public void WritesTopicsAsOnePresentationThatOpenXmlOpens()
        {
            // Welcome.htm yields two slides and Other.htm one, which is why three slides are
            // expected.
            string welcome = File("Welcome.htm", Topic), other = File("Other.htm", "<html><body><p>Other topic.</p></body></html>");
            string output = Path.Combine(_dir, "out.pptx");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, new Program().Run(new[] { "pptx", welcome, other, output, "Title=Orchard Guide", "Company=Orchards" }));

            using (var document = PresentationDocument.Open(output, false))
            {
                // An empty validator result means that the package conforms to the Open XML
                // schema, which is more than just opening.
                Assert.Empty(new OpenXmlValidator().Validate(document));
                var slides = document.PresentationPart.SlideParts.ToList();
                Assert.Equal(3, slides.Count);
                string first = slides.Select(s => s.Slide.InnerText).First(t => t.Contains("Welcome"));
                Assert.Contains("Prune apple trees.", first);
                Assert.Contains("February", first);
                var page = slides.First(s => s.Slide.InnerText.Contains("Welcome"));
                Assert.Contains(page.HyperlinkRelationships, h => h.Uri.ToString() == "https://example.org/trees");
                // The internal link to #more shows up as a relationship from the first slide to
                // the slide part that holds that paragraph.
                Assert.Contains(page.Parts, p => p.OpenXmlPart is SlidePart);
                Assert.Single(page.ImageParts);
                Assert.NotEmpty(page.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Table>());
                // Title and Company come from the Name=Value arguments that follow the output
                // path.
                Assert.Equal("Orchard Guide", document.PackageProperties.Title);
                Assert.Equal("Orchards", document.ExtendedFilePropertiesPart.Properties.Company.Text);
            }
        }

        [Fact]
        public void UnderlinesUInsAndLinksUnlessTheStylesheetSaysOtherwise()
        {
            // The non-ASCII letters in the file name and in the class name must survive both the
            // stylesheet matching and the saving.
            string topic = File("Süß.htm", "<html><head><style>a.plain { text-decoration: none; } span.Soulignée { text-decoration: underline; }</style></head><body>"
                + "<p>Press <u>here</u> or <a href=\"x.htm\">there</a>, <ins>new</ins>, <a name=\"m\">mark</a>, <a class=\"plain\" href=\"y.htm\">plain</a>, <span class=\"Soulignée\">styled</span>.</p></body></html>");
            string output = Path.Combine(_dir, "out.pptx");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, new Program().Run(new[] { "pptx", topic, output }));
            using (var document = PresentationDocument.Open(output, false))
            {
                var runs = document.PresentationPart.SlideParts.Single().Slide.Descendants<DocumentFormat.OpenXml.Drawing.Run>();
                // The runs underlined are u, a with href, ins and the span whose class rule asks
                // for underline, in document order. The a with only a name is no link, and the
                // a.plain rule's text-decoration none overrides the link default.
                Assert.Equal(new[] { "here", "there", "new", "styled" }, runs.Where(r => r.RunProperties.Underline?.Value == DocumentFormat.OpenXml.Drawing.TextUnderlineValues.Single).Select(r => r.Text.Text));
            }
        }

        [Fact]
        public void DrawsABoxAsAOneCellTableWithFormattedPortions()
        {
            var document = new XmlDocument();
            document.LoadXml("<html><body><p style=\"background-color: #00FF00; border: 2pt dashed red; padding: 3pt; text-decoration: underline\">x</p></body></html>");
            var element = (XmlElement)document.GetElementsByTagName("p")[0];
            var style = new BoxStyle(element, null, null);
            var presentation = new Presentation();
            // The context draws onto the first slide of a freshly created presentation.
            var context = new PptxDrawContext(presentation, presentation.Slides[0], new SizeF(600, 400), null);
            // The translation is added to the structure rectangles, so the table lands at 5+10,
            // 5+20 = 15, 25 and keeps its 100 by 50 size.
            context.TranslateTransform(10, 20);

            // A Div and a P on the same element with the same box style must still produce a
            // single table, as the Single shape check requires.
            context.BeginStructure(element, StructureType.Div, null, null, null, null, null, null, false, new RectangleF(5, 5, 100, 50), style);
            context.BeginStructure(element, StructureType.P, null, null, null, null, null, null, false, new RectangleF(5, 5, 100, 50), style);
            // The newline and the space after it reach the portion as a single space, "Apple
            // tree", and the box's underline is added to the font's bold.
            context.DrawGlyphs("Apple\n tree", new Font("Arial", 12, FontStyle.Bold), Brushes.Blue, 0, 0, null, style);
            context.EndStructure();

            var table = Assert.IsAssignableFrom<ITable>(presentation.Slides[0].Shapes.Single());
            Assert.Equal(new[] { 15f, 25f, 100f, 50f }, new[] { table.X, table.Y, table.Width, table.Height });
            // The box turns into cell 0,0: its background fills the cell, its dashed 2pt red
            // border sets the cell borders and its 3pt padding sets the cell margins.
            var cell = table[0, 0];
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), cell.FillFormat.SolidFillColor.Color.ToArgb());
            Assert.Equal(LineDashStyle.Dash, cell.BorderTop.DashStyle);
            Assert.Equal(2, cell.BorderLeft.Width);
            Assert.Equal(3, cell.MarginLeft);
            var portion = cell.TextFrame.Paragraphs.Last().Portions.Single();
            Assert.Equal("Apple tree", portion.Text);
            Assert.Equal(15.68f, portion.PortionFormat.FontHeight, 2);
            Assert.Equal(NullableBool.True, portion.PortionFormat.FontBold);
            Assert.Equal(TextUnderlineType.Single, portion.PortionFormat.FontUnderline);
            Assert.Equal(Color.Blue.ToArgb(), portion.PortionFormat.FillFormat.SolidFillColor.Color.ToArgb());
        }

        [Fact]
        public void RendersSvgToPngWithItsSizeAndResolution()
        {
            string svg = File("pic.svg", Svg), png = Path.Combine(_dir, "pic.png");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, new Program().Run(new[] { "svg", svg, png }));

            byte[] data = System.IO.File.ReadAllBytes(png);
            // pHYs is the PNG chunk that holds pixel density. The four bytes after its type name
            // are the big-endian X pixels per unit, and 3779 per metre is about 96 dots per inch
            // (96 / 0.0254 ≈ 3779.5).
            int phys = IndexOf(data, "pHYs");
            Assert.Equal(3779, (data[phys + 4] << 24) | (data[phys + 5] << 16) | (data[phys + 6] << 8) | data[phys + 7]);
            using (var bitmap = new Bitmap(png))
            {
                // The bitmap keeps the SVG's 200 by 100 size, and pixel 190, 90 lies inside the
                // blue rect, well away from the text near x 10, y 40.
                Assert.Equal(new Size(200, 100), bitmap.Size);
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(190, 90).ToArgb());
            }
        }

        [Fact]
        public void SavesALayoutBesideItsTopicAsPptx()
        {
            var document = new BoxDocument(BoxDocument.Mode.Compiler);
            document.Load(new Url(File("Welcome.htm", Topic)));
            // The saver takes its output path from the topic's location and writes Welcome.pptx
            // beside Welcome.htm.
            new BoxLayoutPptxSaver { ExecContext = new ExecContext() }.Save(document.GetLayout(new BoxLayoutSettings()));
            Assert.True(System.IO.File.Exists(Path.Combine(_dir, "Welcome.pptx")));
        }

        [Fact]
        public void OneSaverSavesASecondPresentationFromItsFirstSlide()
        {
            // One saver instance serves both topics, so nothing it keeps from the first save may
            // show up in the second presentation.
            var saver = new BoxLayoutPptxSaver { ExecContext = new ExecContext() };
            foreach (string topic in new[] { File("Two.htm", "<html><body><p>One.</p><p style=\"page-break-before: always\">Two.</p></body></html>"), File("One.htm", "<html><body><p>Only.</p></body></html>") })
            {
                var document = new BoxDocument(BoxDocument.Mode.Compiler);
                document.Load(new Url(topic));
                saver.Save(document.GetLayout(new BoxLayoutSettings()));
            }
            // The page break in Two.htm gives two slides, while One.pptx must hold only its own
            // single slide with no slide left over from Two.
            using (var two = PresentationDocument.Open(Path.Combine(_dir, "Two.pptx"), false))
                Assert.Equal(2, two.PresentationPart.SlideParts.Count());
            using (var one = PresentationDocument.Open(Path.Combine(_dir, "One.pptx"), false))
                Assert.Contains("Only.", one.PresentationPart.SlideParts.Single().Slide.InnerText);
        }

        [Fact]
        public void RefusesAnSvgOutputOtherThanPngOrPdfAndASizedOneOtherThanPng()
        {
            // gif is not an accepted SVG output at all, and pdf is accepted but not with an
            // explicit width and height.
            string gif = Path.Combine(_dir, "pic.gif"), pdf = Path.Combine(_dir, "sized pic.pdf");
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(1, new Program().Run(new[] { "svg", File("pic.svg", Svg), gif }));
                Assert.Contains("Usage: catapult svg", console.Error);
            }
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(1, new Program().Run(new[] { "svg", File("pic.svg", Svg), pdf, "--width", "100", "--height", "50" }));
                Assert.Contains("Usage: catapult svg", console.Error);
            }
            // Neither refused command may leave an output file behind.
            Assert.False(System.IO.File.Exists(gif));
            Assert.False(System.IO.File.Exists(pdf));
        }

        [Fact]
        public void RewritesRelativeFontSizesAndWrapsText()
        {
            var document = new XmlDocument();
            document.LoadXml(Svg);
            // RenderToPng rewrites the loaded XmlDocument in place, so its attributes can be
            // checked after rendering.
            SvgRasterizer.Shared.RenderToPng(document, new Url(Path.Combine(_dir, "rewritten.png")));

            var g = (XmlElement)document.GetElementsByTagName("g")[0];
            // 16px times 150% is 24px, which is written as 18pt at 0.75pt per px.
            Assert.Equal("font-size: 18pt", g.GetAttribute("style"));
            var text = document.GetElementsByTagName("text")[0];
            // Each piece of the text's content ends up in a child element of its own, and the
            // space between big and world is split off as a separate piece.
            Assert.Equal(new[] { "Hello ", "big", " ", "world" }, text.ChildNodes.Cast<XmlElement>().Select(n => n.InnerText));
            // The lone space piece carries xml:space preserve, so the renderer keeps it.
            Assert.Equal("preserve", ((XmlElement)text.ChildNodes[2]).GetAttribute("xml:space"));

            // A group without a size of its own passes its parent's on; rem on the root takes the default.
            document.LoadXml("<svg xmlns=\"http://www.w3.org/2000/svg\" font-size=\"20px\"><g><g style=\"font-size: 150%\"><text>a</text></g></g></svg>");
            SvgRasterizer.Shared.RenderToPng(document, new Url(Path.Combine(_dir, "nested.png")));
            // The outer g has no size of its own, so the inner one resolves 150% against the
            // root's 20px to get 30px, which is 22.5pt.
            Assert.Equal("font-size: 22.5pt", ((XmlElement)document.GetElementsByTagName("g")[1]).GetAttribute("style"));
            document.LoadXml("<svg xmlns=\"http://www.w3.org/2000/svg\" style=\"font-size: 2rem\"><text>a</text></svg>");
            SvgRasterizer.Shared.RenderToPng(document, new Url(Path.Combine(_dir, "rem.png")));
            // 2rem comes out as 24pt, so the default root size is 12pt, or 16px.
            Assert.Equal("font-size: 24pt", document.DocumentElement.GetAttribute("style"));
        }

        [Fact]
        public void FitsThePictureIntoTheBitmapCentred()
        {
            // The 200 by 100 picture, scaled into a 100 by 100 bitmap, becomes 100 by 50 and is
            // centred with 25 empty rows above and 25 below.
            using (var bitmap = new SvgManager().LoadSvg(new Url(File("fit.svg", Svg)), 100, 100))
            {
                // Pixel 50, 10 lies in the empty band above the picture and stays fully
                // transparent, while 50, 50 falls inside the blue rect.
                Assert.Equal(0, bitmap.GetPixel(50, 10).A);
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(50, 50).ToArgb());
            }
        }

        /// <summary>
        /// Returns the first offset where the ASCII bytes of text occur in data, or -1 when they
        /// never occur, comparing the whole pattern at each offset in turn.
        /// </summary>
        private static int IndexOf(byte[] data, string text)
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes(text);
            for (int i = 0; i + bytes.Length <= data.Length; i++)
                if (bytes.SequenceEqual(data.Skip(i).Take(bytes.Length)))
                    return i;
            return -1;
        }
    }
}
