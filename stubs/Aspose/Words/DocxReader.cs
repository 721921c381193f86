// Stand-in for Aspose.Words (see Aspose.Words.csproj): reads a .docx package into the document
// tree through DocumentFormat.OpenXml. Hyperlinks and simple fields become HYPERLINK and other
// fields (start, code, separator, result, end); bookmarks, comments, pictures and equations are
// kept as the elements they were read from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Fields;
using Aspose.Words.Math;
using Aspose.Words.Tables;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    internal static class DocxReader
    {
        internal const string WordNs = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        internal static void Read(Document doc, byte[] package)
        {
            using (var stream = new MemoryStream(package, false))
            using (var word = WordprocessingDocument.Open(stream, false))
            {
                MainDocumentPart main = word.MainDocumentPart;
                ReadStyles(doc, main.StyleDefinitionsPart?.Styles);
                // The body is appended straight to the document with no Section node above it,
                // unlike Aspose.Words, where every Body and HeaderFooter belongs to a Section.
                var body = new Body(doc);
                doc.AppendChild(body);
                foreach (OpenXmlElement block in main.Document.Body.ChildElements)
                {
                    ReadBlock(doc, main, block, body);
                }

                foreach (OpenXmlPart part in main.HeaderParts.Cast<OpenXmlPart>().Concat(main.FooterParts))
                {
                    // Headers and footers also go directly under the document here, each keyed by
                    // the relationship id of its part, whereas Aspose.Words keeps them in a
                    // section's HeadersFooters collection.
                    var headerFooter = new HeaderFooter(doc, main.GetIdOfPart(part));
                    doc.AppendChild(headerFooter);
                    foreach (OpenXmlElement block in part.RootElement.ChildElements)
                    {
                        ReadBlock(doc, part, block, headerFooter);
                    }
                }

                var variables = main.DocumentSettingsPart?.Settings?.GetFirstChild<W.DocumentVariables>();
                foreach (W.DocumentVariable variable in variables?.Elements<W.DocumentVariable>() ?? Enumerable.Empty<W.DocumentVariable>())
                {
                    doc.Variables[variable.Name?.Value ?? string.Empty] = variable.Val?.Value ?? string.Empty;
                }
            }

            SetFieldTypes(doc);
        }

        static void ReadStyles(Document doc, W.Styles styles)
        {
            doc.DefaultFont = new Font(null);
            var defaults = styles?.DocDefaults?.RunPropertiesDefault?.RunPropertiesBaseStyle;
            if (defaults != null)
            {
                ReadFont(doc.DefaultFont, defaults, doc);
            }

            var byId = new Dictionary<string, Style>();
            var basedOn = new Dictionary<Style, string>();
            foreach (W.Style style in styles?.Elements<W.Style>() ?? Enumerable.Empty<W.Style>())
            {
                StyleType type = style.Type?.Value == W.StyleValues.Character ? StyleType.Character
                    : style.Type?.Value == W.StyleValues.Table ? StyleType.Table
                    : style.Type?.Value == W.StyleValues.Numbering ? StyleType.List : StyleType.Paragraph;
                var read = new Style(doc, style.StyleId?.Value ?? string.Empty, style.StyleName?.Val?.Value ?? style.StyleId?.Value ?? string.Empty, type);
                if (style.StyleRunProperties != null)
                {
                    ReadFont(read.Font, style.StyleRunProperties, doc);
                }

                // Of a style's paragraph properties only the bidi flag is read in this stub;
                // Aspose.Words loads the whole ParagraphFormat of a style.
                read.ParagraphFormat.Bidi = style.StyleParagraphProperties?.BiDi != null;
                doc.Styles.Items.Add(read);
                byId[read.StyleId] = read;
                if (style.BasedOn?.Val?.Value != null)
                {
                    basedOn[read] = style.BasedOn.Val.Value;
                }

                if (type == StyleType.Character && style.Default?.Value == true)
                {
                    doc.DefaultCharacterStyle = read;
                }
            }

            foreach (var pair in basedOn)
            {
                pair.Key.BaseStyleName = byId.TryGetValue(pair.Value, out Style baseStyle) ? baseStyle.Name : string.Empty;
            }

            doc.StylesById = byId;
            doc.DefaultCharacterStyle = doc.DefaultCharacterStyle ?? new Style(doc, "DefaultParagraphFont", "Default Paragraph Font", StyleType.Character);
        }

        static void ReadBlock(Document doc, OpenXmlPart part, OpenXmlElement element, CompositeNode parent)
        {
            switch (element)
            {
                case W.Paragraph p:
                    var para = new Paragraph(doc) { Properties = p.ParagraphProperties?.CloneNode(true) };
                    // Likewise only bidi reaches ParagraphFormat; the other paragraph properties
                    // stay as the copied XML in Properties.
                    para.ParagraphFormat.Bidi = On(p.ParagraphProperties?.BiDi);
                    parent.AppendChild(para);
                    foreach (OpenXmlElement child in p.ChildElements)
                    {
                        ReadInline(doc, part, child, para);
                    }

                    break;
                case W.Table t:
                    ReadTable(doc, part, t, parent);
                    break;
                // Block content controls are unwrapped so that only their content is kept, whereas
                // Aspose.Words loads them as StructuredDocumentTag nodes.
                case W.SdtBlock sdt:
                    foreach (OpenXmlElement child in sdt.SdtContentBlock?.ChildElements ?? Enumerable.Empty<OpenXmlElement>())
                    {
                        ReadBlock(doc, part, child, parent);
                    }

                    break;
                default:
                    parent.AppendChild(RawOf(doc, element));
                    break;
            }
        }

        static void ReadTable(Document doc, OpenXmlPart part, W.Table t, CompositeNode parent)
        {
            var table = new Table(doc) { Properties = t.GetFirstChild<W.TableProperties>()?.CloneNode(true), Grid = t.GetFirstChild<W.TableGrid>()?.CloneNode(true) };
            var props = t.GetFirstChild<W.TableProperties>();
            table.PreferredWidth = WidthOf(props?.TableWidth?.Type?.Value, props?.TableWidth?.Width?.Value);
            table.AllowAutoFit = props?.TableLayout?.Type?.Value != W.TableLayoutValues.Fixed;
            string styleId = props?.TableStyle?.Val?.Value;
            table.StyleIdentifier = styleId == null ? StyleIdentifier.TableNormal : Enum.TryParse(styleId, out StyleIdentifier id) ? id : StyleIdentifier.User;
            parent.AppendChild(table);
            var columns = t.GetFirstChild<W.TableGrid>()?.Elements<W.GridColumn>().Select(c => double.Parse(c.Width?.Value ?? "0", CultureInfo.InvariantCulture) / 20).ToList() ?? new List<double>();
            foreach (W.TableRow tr in t.Elements<W.TableRow>())
            {
                var row = new Row(doc) { Properties = tr.TableRowProperties?.CloneNode(true) };
                table.AppendChild(row);
                int column = 0;
                foreach (W.TableCell tc in tr.Elements<W.TableCell>())
                {
                    var cell = new Cell(doc) { Properties = tc.TableCellProperties?.CloneNode(true) };
                    var width = tc.TableCellProperties?.TableCellWidth;
                    cell.CellFormat.PreferredWidth = WidthOf(width?.Type?.Value, width?.Width?.Value);
                    int span = tc.TableCellProperties?.GridSpan?.Val?.Value ?? 1;
                    cell.CellFormat.Width = cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Points ? cell.CellFormat.PreferredWidth.Value
                        : columns.Skip(column).Take(span).Sum();
                    column += span;
                    row.AppendChild(cell);
                    foreach (OpenXmlElement block in tc.ChildElements)
                    {
                        if (!(block is W.TableCellProperties))
                        {
                            ReadBlock(doc, part, block, cell);
                        }
                    }
                }
            }
        }

        static PreferredWidth WidthOf(W.TableWidthUnitValues? type, string value)
        {
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
            if (type == W.TableWidthUnitValues.Dxa)
            {
                return PreferredWidth.FromPoints(number / 20);
            }

            if (type == W.TableWidthUnitValues.Pct)
            {
                return PreferredWidth.FromPercent(number / 50);
            }

            return PreferredWidth.Auto;
        }

        static void ReadInline(Document doc, OpenXmlPart part, OpenXmlElement element, CompositeNode para)
        {
            switch (element)
            {
                case W.ParagraphProperties _:
                case W.ProofError _:
                // Deleted runs are dropped, so tracked deletions are lost on reading, whereas
                // Aspose.Words keeps tracked changes as revisions when it loads a document.
                case W.DeletedRun _:
                    break;
                case W.Run r:
                    ReadRun(doc, r, para);
                    break;
                case W.Hyperlink link:
                    string target = link.Id?.Value != null
                        ? part.HyperlinkRelationships.FirstOrDefault(h => h.Id == link.Id.Value)?.Uri.ToString()
                        : null;
                    string code = target != null ? " HYPERLINK \"" + target + "\" " : " HYPERLINK \\l \"" + link.Anchor?.Value + "\" ";
                    AddField(doc, code, link.ChildElements.ToList(), part, para);
                    break;
                case W.SimpleField field:
                    AddField(doc, field.Instruction?.Value ?? string.Empty, field.ChildElements.ToList(), part, para);
                    break;
                case W.BookmarkStart _:
                    para.AppendChild(new BookmarkStart(doc, element.CloneNode(true)));
                    break;
                case W.BookmarkEnd _:
                    para.AppendChild(new BookmarkEnd(doc, element.CloneNode(true)));
                    break;
                case W.CommentRangeStart _:
                    para.AppendChild(new CommentRangeStart(doc, element.CloneNode(true)));
                    break;
                case W.CommentRangeEnd _:
                    para.AppendChild(new CommentRangeEnd(doc, element.CloneNode(true)));
                    break;
                default:
                    if (element.LocalName == "oMath" || element.LocalName == "oMathPara")
                    {
                        para.AppendChild(new OfficeMath(doc, element.CloneNode(true)));
                    }
                    else if (element.LocalName == "smartTag" || element.LocalName == "ins" || element.LocalName == "customXml" || element is W.SdtRun)
                    {
                        foreach (OpenXmlElement child in (element is W.SdtRun sdt ? sdt.SdtContentRun?.ChildElements.AsEnumerable() : null) ?? element.ChildElements)
                        {
                            ReadInline(doc, part, child, para);
                        }
                    }
                    else
                    {
                        para.AppendChild(RawOf(doc, element));
                    }

                    break;
            }
        }

        static void AddField(Document doc, string code, List<OpenXmlElement> result, OpenXmlPart part, CompositeNode para)
        {
            FieldType type = FieldChar.FromCode(code);
            para.AppendChild(new FieldStart(doc, type));
            para.AppendChild(new Run(doc, code));
            para.AppendChild(new FieldSeparator(doc, type));
            foreach (OpenXmlElement child in result)
            {
                ReadInline(doc, part, child, para);
            }

            para.AppendChild(new FieldEnd(doc, type));
        }

        static void ReadRun(Document doc, W.Run r, CompositeNode para)
        {
            var text = new StringBuilder();
            Font font = new Font(doc);
            if (r.RunProperties != null)
            {
                ReadFont(font, r.RunProperties, doc);
            }

            void Flush()
            {
                if (text.Length > 0)
                {
                    para.AppendChild(new Run(doc, text.ToString()) { Font = Copy(font, doc) });
                    text.Clear();
                }
            }

            foreach (OpenXmlElement child in r.ChildElements)
            {
                switch (child)
                {
                    case W.RunProperties _:
                    case W.LastRenderedPageBreak _:
                        break;
                    case W.Text t:
                        text.Append(t.Text);
                        break;
                    case W.FieldCode code:
                        text.Append(code.Text);
                        break;
                    case W.TabChar _:
                        text.Append('\t');
                        break;
                    case W.CarriageReturn _:
                        text.Append('\v');
                        break;
                    case W.Break br:
                        // Column and text-wrapping breaks both become a line break (\v) in this
                        // stub, whereas Aspose.Words gives a column break its own control
                        // character.
                        text.Append(br.Type?.Value == W.BreakValues.Page ? '\f' : '\v');
                        break;
                    case W.NoBreakHyphen _:
                        text.Append('\u001e');
                        break;
                    case W.SoftHyphen _:
                        text.Append('\u001f');
                        break;
                    case W.FieldChar fieldChar:
                        Flush();
                        var kind = fieldChar.FieldCharType?.Value;
                        Inline node = kind == W.FieldCharValues.Begin ? new FieldStart(doc, FieldType.FieldNone)
                            : kind == W.FieldCharValues.Separate ? (Inline)new FieldSeparator(doc, FieldType.FieldNone) : new FieldEnd(doc, FieldType.FieldNone);
                        node.Font = Copy(font, doc);
                        para.AppendChild(node);
                        break;
                    default:
                        Flush();
                        NodeType type = child is W.FootnoteReference || child is W.EndnoteReference ? NodeType.Footnote
                            : child is W.CommentReference ? NodeType.Comment
                            : child is W.Drawing || child is W.Picture || child is W.EmbeddedObject ? NodeType.Shape : NodeType.SpecialChar;
                        var run = (W.Run)r.CloneNode(false);
                        if (r.RunProperties != null)
                        {
                            run.AppendChild(r.RunProperties.CloneNode(true));
                        }

                        run.AppendChild(child.CloneNode(true));
                        para.AppendChild(type == NodeType.Footnote ? new Footnote(doc, run) : (Node)new RawNode(doc, type, run));
                        break;
                }
            }

            Flush();
        }

        static Font Copy(Font font, Document doc)
        {
            var copy = new Font(doc);
            foreach (var pair in font.Values)
            {
                copy.Values[pair.Key] = pair.Value is Border b ? new Border { Color = b.Color, DistanceFromText = b.DistanceFromText, Shadow = b.Shadow, LineWidth = b.LineWidth, LineStyle = b.LineStyle }
                    : pair.Value is Shading s ? new Shading { BackgroundPatternColor = s.BackgroundPatternColor } : pair.Value;
            }

            return copy;
        }

        /// <summary>
        /// Field types from their codes: the text of the runs between a field start and its separator.
        /// </summary>
        static void SetFieldTypes(Document doc)
        {
            var open = new Stack<(FieldStart start, StringBuilder code, bool inCode)>();
            foreach (Node node in doc.GetChildNodes(NodeType.Any, true).Items())
            {
                if (node is FieldStart start)
                {
                    open.Push((start, new StringBuilder(), true));
                }
                else if (open.Count > 0)
                {
                    var top = open.Peek();
                    if (node is Run run && top.inCode)
                    {
                        top.code.Append(run.Text);
                    }
                    else if (node is FieldSeparator separator)
                    {
                        open.Pop();
                        SetType(top.start, top.code.ToString());
                        separator.FieldType = top.start.FieldType;
                        open.Push((top.start, top.code, false));
                    }
                    else if (node is FieldEnd end)
                    {
                        open.Pop();
                        if (top.inCode)
                        {
                            SetType(top.start, top.code.ToString());
                        }

                        end.FieldType = top.start.FieldType;
                    }
                }
            }
        }

        static void SetType(FieldStart start, string code)
        {
            if (start.FieldType == FieldType.FieldNone)
            {
                start.FieldType = FieldChar.FromCode(code);
            }
        }

        static Node RawOf(Document doc, OpenXmlElement element) => new RawNode(doc, NodeType.SpecialChar, element.CloneNode(true));

        static bool On(W.OnOffType value) => value != null && (value.Val == null || value.Val.Value);

        internal static void ReadFont(Font font, OpenXmlCompositeElement rPr, Document doc)
        {
            foreach (OpenXmlElement e in rPr.ChildElements)
            {
                switch (e)
                {
                    case W.RunStyle style:
                        if (doc.StylesById != null && doc.StylesById.TryGetValue(style.Val?.Value ?? string.Empty, out Style found))
                        {
                            font.Style = found;
                        }

                        break;
                    case W.RunFonts fonts:
                        if (fonts.Ascii?.Value != null) { font.Name = fonts.Ascii.Value; font.NameAscii = fonts.Ascii.Value; }
                        if (fonts.HighAnsi?.Value != null) { font.NameOther = fonts.HighAnsi.Value; }
                        if (fonts.ComplexScript?.Value != null) { font.NameBi = fonts.ComplexScript.Value; }
                        if (fonts.EastAsia?.Value != null) { font.NameFarEast = fonts.EastAsia.Value; }
                        break;
                    case W.Bold v: font.Bold = On(v); break;
                    case W.BoldComplexScript v: font.BoldBi = On(v); break;
                    case W.Italic v: font.Italic = On(v); break;
                    case W.ItalicComplexScript v: font.ItalicBi = On(v); break;
                    case W.Caps v: font.AllCaps = On(v); break;
                    case W.SmallCaps v: font.SmallCaps = On(v); break;
                    case W.Strike v: font.StrikeThrough = On(v); break;
                    case W.DoubleStrike v: font.DoubleStrikeThrough = On(v); break;
                    case W.Outline v: font.Outline = On(v); break;
                    case W.Shadow v: font.Shadow = On(v); break;
                    case W.Emboss v: font.Emboss = On(v); break;
                    case W.Imprint v: font.Engrave = On(v); break;
                    case W.NoProof v: font.NoProofing = On(v); break;
                    case W.Vanish v: font.Hidden = On(v); break;
                    case W.RightToLeftText v: font.Bidi = On(v); break;
                    case W.ComplexScript v: font.ComplexScript = On(v); break;
                    case W.Color v: font.Color = ColorOf(v.Val?.Value); break;
                    case W.Spacing v: font.Spacing = (v.Val?.Value ?? 0) / 20.0; break;
                    case W.CharacterScale v: font.Scaling = (int)(v.Val?.Value ?? 100); break;
                    case W.Kern v: font.Kerning = (v.Val?.Value ?? 0) / 2.0; break;
                    case W.Position v: font.Position = double.Parse(v.Val?.Value ?? "0", CultureInfo.InvariantCulture) / 2; break;
                    case W.FontSize v: font.Size = double.Parse(v.Val?.Value ?? "20", CultureInfo.InvariantCulture) / 2; break;
                    case W.FontSizeComplexScript v: font.SizeBi = double.Parse(v.Val?.Value ?? "20", CultureInfo.InvariantCulture) / 2; break;
                    case W.Highlight v: font.HighlightColor = HighlightOf(v.Val?.InnerText); break;
                    case W.Underline v:
                        font.Underline = Enum.TryParse(v.Val?.InnerText ?? "single", true, out Underline u) ? u : Underline.Single;
                        if (v.Color?.Value != null) { font.UnderlineColor = ColorOf(v.Color.Value); }
                        break;
                    case W.VerticalTextAlignment v:
                        font.Superscript = v.Val?.Value == W.VerticalPositionValues.Superscript;
                        font.Subscript = v.Val?.Value == W.VerticalPositionValues.Subscript;
                        break;
                    // Only the fill colour of run shading is read, so the pattern and its
                    // foreground colour are ignored; Aspose.Words keeps them in Shading.Texture
                    // and ForegroundPatternColor.
                    case W.Shading v: font.Shading.BackgroundPatternColor = ColorOf(v.Fill?.Value); break;
                    case W.Border v:
                        // Every border that is not none or nil is read as LineStyle.Single, so
                        // double, dotted and other styles are lost, whereas Aspose.Words keeps the
                        // border's own line style.
                        font.Border.LineStyle = v.Val?.Value == null || v.Val.Value == W.BorderValues.None || v.Val.Value == W.BorderValues.Nil ? LineStyle.None : LineStyle.Single;
                        font.Border.Color = ColorOf(v.Color?.Value);
                        font.Border.LineWidth = (v.Size?.Value ?? 0) / 8.0;
                        font.Border.DistanceFromText = v.Space?.Value ?? 0;
                        font.Border.Shadow = v.Shadow?.Value ?? false;
                        break;
                    case W.Languages v:
                        if (v.Val?.Value != null) { font.LocaleId = LcidOf(v.Val.Value); }
                        if (v.Bidi?.Value != null) { font.LocaleIdBi = LcidOf(v.Bidi.Value); }
                        if (v.EastAsia?.Value != null) { font.LocaleIdFarEast = LcidOf(v.EastAsia.Value); }
                        break;
                }
            }
        }

        internal static int LcidOf(string name)
        {
            try
            {
                return new CultureInfo(name).LCID;
            }
            catch (CultureNotFoundException)
            {
                return 1033;
            }
        }

        internal static Color ColorOf(string hex)
        {
            if (string.IsNullOrEmpty(hex) || hex == "auto" || hex.Length != 6)
            {
                return Color.Empty;
            }

            int rgb = int.Parse(hex, NumberStyles.HexNumber);
            return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }

        internal static readonly Dictionary<string, Color> Highlights = new Dictionary<string, Color>
        {
            { "yellow", Color.Yellow }, { "green", Color.Lime }, { "cyan", Color.Cyan }, { "magenta", Color.Magenta },
            { "blue", Color.Blue }, { "red", Color.Red }, { "darkBlue", Color.Navy }, { "darkCyan", Color.Teal },
            { "darkGreen", Color.Green }, { "darkMagenta", Color.Purple }, { "darkRed", Color.Maroon },
            { "darkYellow", Color.Olive }, { "darkGray", Color.Gray }, { "lightGray", Color.Silver },
            { "black", Color.Black }, { "white", Color.White },
        };

        static Color HighlightOf(string name) => name != null && Highlights.TryGetValue(name, out Color c) ? c : Color.Empty;
    }
}
