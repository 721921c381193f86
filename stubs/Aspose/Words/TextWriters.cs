// Stand-in for Aspose.Words (see Aspose.Words.csproj): HTML, RTF and WordML 2003 written from the
// document's paragraphs, runs and tables (text and character formatting; pictures, equations
// and field codes are left out).
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    internal static class TextWriters
    {
        /// <summary>
        /// The visible runs of a paragraph (field codes left out).
        /// </summary>
        static System.Collections.Generic.IEnumerable<Run> VisibleRuns(Paragraph para)
        {
            int codeDepth = 0;
            foreach (Node node in para.GetChildNodes(NodeType.Any, true).Items())
            {
                if (node is FieldStart) { codeDepth++; }
                else if (node is FieldSeparator && codeDepth > 0) { codeDepth--; }
                else if (node is Run run && codeDepth == 0) { yield return run; }
            }
        }

        internal static void WriteHtml(Document doc, Stream stream)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\" /></head>\n<body>\n");
            foreach (Node block in doc.Children.OfType<Body>().SelectMany(b => b.Children))
            {
                HtmlBlock(block, html);
            }

            html.Append("</body>\n</html>\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(html.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static void HtmlBlock(Node block, StringBuilder html)
        {
            if (block is Paragraph para)
            {
                html.Append(para.ParagraphFormat.Bidi ? "<p dir=\"rtl\">" : "<p>");
                foreach (Run run in VisibleRuns(para).Where(r => !r.Font.Hidden))
                {
                    string style = CssOf(run.Font);
                    string text = WebUtility.HtmlEncode(run.Text).Replace("\v", "<br />").Replace("\f", "<br />").Replace("\t", "&#9;");
                    html.Append(style.Length > 0 ? "<span style=\"" + style + "\">" + text + "</span>" : text);
                }

                html.Append("</p>\n");
            }
            else if (block is Table table)
            {
                html.Append("<table border=\"1\">\n");
                foreach (Row row in table.Children.OfType<Row>())
                {
                    html.Append("<tr>");
                    foreach (Cell cell in row.Children.OfType<Cell>())
                    {
                        html.Append("<td>");
                        foreach (Node inner in cell.Children)
                        {
                            HtmlBlock(inner, html);
                        }

                        html.Append("</td>");
                    }

                    html.Append("</tr>\n");
                }

                html.Append("</table>\n");
            }
        }

        static string CssOf(Font font)
        {
            var css = new StringBuilder();
            if (font.Bold) { css.Append("font-weight:bold;"); }
            if (font.Italic) { css.Append("font-style:italic;"); }
            if (font.Underline != Underline.None) { css.Append("text-decoration:underline;"); }
            if (!font.Color.IsEmpty) { css.Append("color:" + ColorTranslator.ToHtml(font.Color) + ";"); }
            if (!font.HighlightColor.IsEmpty) { css.Append("background-color:" + ColorTranslator.ToHtml(font.HighlightColor) + ";"); }
            if (font.IsSet(nameof(Font.Size))) { css.Append("font-size:" + font.Size.ToString(CultureInfo.InvariantCulture) + "pt;"); }
            if (font.IsSet(nameof(Font.Name))) { css.Append("font-family:'" + font.Name + "';"); }
            if (font.Superscript) { css.Append("vertical-align:super;"); }
            if (font.Subscript) { css.Append("vertical-align:sub;"); }
            return css.ToString();
        }

        internal static void WriteRtf(Document doc, Stream stream)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0\n");
            // Every paragraph of the body, including those inside table cells, becomes one \par
            // paragraph in document order, so tables come out here as plain paragraphs;
            // Aspose.Words writes RTF tables as rows and cells. Character formatting here is only
            // bold, italic and underline.
            foreach (Paragraph para in doc.Children.OfType<Body>().SelectMany(b => b.GetChildNodes(NodeType.Paragraph, true).Items()).Cast<Paragraph>())
            {
                foreach (Run run in VisibleRuns(para).Where(r => !r.Font.Hidden))
                {
                    // A blank ends the control words; without them it would be text.
                    string controls = (run.Font.Bold ? "\\b" : string.Empty) + (run.Font.Italic ? "\\i" : string.Empty) + (run.Font.Underline != Underline.None ? "\\ul" : string.Empty);
                    rtf.Append('{').Append(controls.Length > 0 ? controls + " " : string.Empty);
                    foreach (char c in run.Text)
                    {
                        rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\t' ? "\\tab " : c == '\v' ? "\\line " : c == '\f' ? "\\page " : c > 127 ? "\\u" + (short)c + "?" : c.ToString());
                    }

                    rtf.Append('}');
                }

                rtf.Append("\\par\n");
            }

            rtf.Append('}');
            byte[] bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        internal static void WriteWordML(Document doc, Stream stream)
        {
            XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
            var body = new XElement(w + "body");
            foreach (Paragraph para in doc.Children.OfType<Body>().SelectMany(b => b.GetChildNodes(NodeType.Paragraph, true).Items()).Cast<Paragraph>())
            {
                var p = new XElement(w + "p");
                foreach (Run run in VisibleRuns(para))
                {
                    var rPr = new XElement(w + "rPr");
                    // Only bold, italic and hidden are written as run properties here, and tables
                    // are flattened to their paragraphs; Aspose.Words also writes font, size,
                    // colour and table markup to WordML.
                    if (run.Font.Bold) { rPr.Add(new XElement(w + "b")); }
                    if (run.Font.Italic) { rPr.Add(new XElement(w + "i")); }
                    if (run.Font.Hidden) { rPr.Add(new XElement(w + "vanish")); }
                    p.Add(new XElement(w + "r", rPr, WordMLText(w, run.Text)));
                }

                body.Add(p);
            }

            var document = new XDocument(new XProcessingInstruction("mso-application", "progid=\"Word.Document\""),
                new XElement(w + "wordDocument", new XAttribute(XNamespace.Xmlns + "w", w), body));
            document.Save(stream);
        }

        /// <summary>
        /// A run's text as WordML: tabs, line and page breaks and the special hyphens as their
        /// elements (as DocxWriter writes them), the rest as text.
        /// </summary>
        static System.Collections.Generic.IEnumerable<XElement> WordMLText(XNamespace w, string text)
        {
            foreach (string part in Regex.Split(text ?? string.Empty, "([\t\v\f\u001e\u001f])").Where(t => t.Length > 0))
            {
                yield return part == "\t" ? new XElement(w + "tab") : part == "\v" ? new XElement(w + "br") : part == "\f" ? new XElement(w + "br", new XAttribute(w + "type", "page"))
                    : part == "\u001e" ? new XElement(w + "noBreakHyphen") : part == "\u001f" ? new XElement(w + "softHyphen") : new XElement(w + "t", part);
            }
        }
    }
}
