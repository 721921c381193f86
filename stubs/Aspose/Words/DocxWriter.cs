// Stand-in for Aspose.Words (see Aspose.Words.csproj): writes the document tree back into the
// package it was read from, through DocumentFormat.OpenXml (body, headers and footers, document
// variables). Strict compliance is written as transitional markup.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    internal static class DocxWriter
    {
        internal static void Write(Document doc, Stream output)
        {
            using (var stream = new MemoryStream())
            {
                stream.Write(doc.Package, 0, doc.Package.Length);
                using (var word = WordprocessingDocument.Open(stream, true))
                {
                    MainDocumentPart main = word.MainDocumentPart;
                    var fields = new Stack<bool>();
                    foreach (CompositeNode story in doc.Children.OfType<CompositeNode>())
                    {
                        OpenXmlElement root = story is HeaderFooter hf ? main.GetPartById(hf.PartId).RootElement : main.Document.Body;
                        root.RemoveAllChildren();
                        foreach (Node block in story.Children)
                        {
                            root.AppendChild(Block(block, fields));
                        }
                    }

                    WriteVariables(main, doc.Variables);
                    main.Document.Save();
                }

                stream.Position = 0;
                stream.CopyTo(output);
            }
        }

        static void WriteVariables(MainDocumentPart main, VariableCollection variables)
        {
            if (variables.Count == 0 && main.DocumentSettingsPart == null)
            {
                return;
            }

            var settingsPart = main.DocumentSettingsPart ?? main.AddNewPart<DocumentSettingsPart>();
            if (settingsPart.Settings == null)
            {
                settingsPart.Settings = new W.Settings();
            }

            // The variables keep their place among the settings (the schema orders them).
            var old = settingsPart.Settings.GetFirstChild<W.DocumentVariables>();
            if (variables.Count > 0)
            {
                var list = new W.DocumentVariables(variables.Items.Select(v => new W.DocumentVariable { Name = v.Key, Val = v.Value }));
                if (old != null)
                {
                    old.InsertAfterSelf(list);
                }
                else
                {
                    settingsPart.Settings.AppendChild(list);
                }
            }

            old?.Remove();

            settingsPart.Settings.Save();
        }

        static OpenXmlElement Block(Node node, Stack<bool> fields)
        {
            switch (node)
            {
                case Paragraph para:
                    var p = new W.Paragraph();
                    var pPr = (W.ParagraphProperties)para.Properties?.CloneNode(true) ?? new W.ParagraphProperties();
                    pPr.BiDi = para.ParagraphFormat.Bidi ? new W.BiDi() : null;
                    if (pPr.HasChildren)
                    {
                        p.AppendChild(pPr);
                    }

                    foreach (Node inline in para.Children)
                    {
                        p.AppendChild(Inline(inline, fields));
                    }

                    return p;
                case Table table:
                    var tbl = new W.Table();
                    var tblPr = (W.TableProperties)table.Properties?.CloneNode(true) ?? new W.TableProperties();
                    // Only the layout is refreshed from the Table object, so changes to
                    // PreferredWidth or StyleIdentifier never reach the output, whereas
                    // Aspose.Words writes them.
                    tblPr.TableLayout = table.AllowAutoFit ? tblPr.TableLayout : new W.TableLayout { Type = W.TableLayoutValues.Fixed };
                    tbl.AppendChild(tblPr);
                    if (table.Grid != null)
                    {
                        tbl.AppendChild(table.Grid.CloneNode(true));
                    }

                    foreach (Row row in table.Children.OfType<Row>())
                    {
                        var tr = new W.TableRow();
                        if (row.Properties != null)
                        {
                            tr.AppendChild(row.Properties.CloneNode(true));
                        }

                        foreach (Cell cell in row.Children.OfType<Cell>())
                        {
                            var tc = new W.TableCell();
                            var tcPr = (W.TableCellProperties)cell.Properties?.CloneNode(true) ?? new W.TableCellProperties();
                            PreferredWidth width = cell.CellFormat.PreferredWidth;
                            tcPr.TableCellWidth = width.Type == PreferredWidthType.Points ? new W.TableCellWidth { Type = W.TableWidthUnitValues.Dxa, Width = ((int)(width.Value * 20)).ToString(CultureInfo.InvariantCulture) }
                                : width.Type == PreferredWidthType.Percent ? new W.TableCellWidth { Type = W.TableWidthUnitValues.Pct, Width = ((int)(width.Value * 50)).ToString(CultureInfo.InvariantCulture) }
                                : tcPr.TableCellWidth;
                            tc.AppendChild(tcPr);
                            foreach (Node block in cell.Children)
                            {
                                tc.AppendChild(Block(block, fields));
                            }

                            tr.AppendChild(tc);
                        }

                        tbl.AppendChild(tr);
                    }

                    return tbl;
                default:
                    return node.Xml.CloneNode(true);
            }
        }

        static OpenXmlElement Inline(Node node, Stack<bool> fields)
        {
            switch (node)
            {
                case Run run:
                    var r = new W.Run();
                    // Run properties are rebuilt only from what Font holds, so run formatting that
                    // the reader does not map, such as emphasis marks or east-Asian layout, is not
                    // written back, whereas Aspose.Words keeps it on a round trip.
                    r.AppendChild(Properties(run.Font));
                    bool code = fields.Count > 0 && fields.Peek();
                    var text = new System.Text.StringBuilder();
                    void Flush()
                    {
                        if (text.Length > 0)
                        {
                            r.AppendChild(code ? (OpenXmlElement)new W.FieldCode(text.ToString()) { Space = SpaceProcessingModeValues.Preserve }
                                : new W.Text(text.ToString()) { Space = SpaceProcessingModeValues.Preserve });
                            text.Clear();
                        }
                    }

                    foreach (char c in run.Text ?? string.Empty)
                    {
                        if (c == '\t' || c == '\v' || c == '\f' || c == '\u001e' || c == '\u001f')
                        {
                            Flush();
                            r.AppendChild(c == '\t' ? new W.TabChar() : c == '\v' ? new W.Break() : c == '\f' ? new W.Break { Type = W.BreakValues.Page }
                                : c == '\u001e' ? new W.NoBreakHyphen() : (OpenXmlElement)new W.SoftHyphen());
                        }
                        else
                        {
                            text.Append(c);
                        }
                    }

                    Flush();
                    return r;
                case FieldChar fieldChar:
                    W.FieldCharValues kind;
                    if (fieldChar is FieldStart)
                    {
                        fields.Push(true);
                        kind = W.FieldCharValues.Begin;
                    }
                    else if (fieldChar is FieldSeparator)
                    {
                        if (fields.Count > 0) { fields.Pop(); }
                        fields.Push(false);
                        kind = W.FieldCharValues.Separate;
                    }
                    else
                    {
                        if (fields.Count > 0) { fields.Pop(); }
                        kind = W.FieldCharValues.End;
                    }

                    return new W.Run(Properties(fieldChar.Font), new W.FieldChar { FieldCharType = kind });
                default:
                    return node.Xml.CloneNode(true);
            }
        }

        /// <summary>
        /// The run properties for the formatting set directly on the font.
        /// </summary>
        static W.RunProperties Properties(Font font)
        {
            var rPr = new W.RunProperties();
            T On<T>(string name, bool value) where T : W.OnOffType, new() => font.IsSet(name) ? new T { Val = value ? null : new DocumentFormat.OpenXml.OnOffValue(false) } : null;
            string Hex(Color c) => c.IsEmpty ? "auto" : (c.ToArgb() & 0xFFFFFF).ToString("X6");
            string Half(double points) => ((int)System.Math.Round(points * 2)).ToString(CultureInfo.InvariantCulture);
            if (font.IsSet(nameof(Font.Style)) && font.Style != null)
            {
                rPr.RunStyle = new W.RunStyle { Val = font.Style.StyleId };
            }

            if (font.IsSet(nameof(Font.Name)) || font.IsSet(nameof(Font.NameOther)) || font.IsSet(nameof(Font.NameBi)) || font.IsSet(nameof(Font.NameFarEast)))
            {
                rPr.RunFonts = new W.RunFonts { Ascii = font.NameAscii, HighAnsi = font.NameOther, ComplexScript = font.NameBi, EastAsia = font.NameFarEast };
            }

            rPr.Bold = On<W.Bold>(nameof(Font.Bold), font.Bold);
            rPr.BoldComplexScript = On<W.BoldComplexScript>(nameof(Font.BoldBi), font.BoldBi);
            rPr.Italic = On<W.Italic>(nameof(Font.Italic), font.Italic);
            rPr.ItalicComplexScript = On<W.ItalicComplexScript>(nameof(Font.ItalicBi), font.ItalicBi);
            rPr.Caps = On<W.Caps>(nameof(Font.AllCaps), font.AllCaps);
            rPr.SmallCaps = On<W.SmallCaps>(nameof(Font.SmallCaps), font.SmallCaps);
            rPr.Strike = On<W.Strike>(nameof(Font.StrikeThrough), font.StrikeThrough);
            rPr.DoubleStrike = On<W.DoubleStrike>(nameof(Font.DoubleStrikeThrough), font.DoubleStrikeThrough);
            rPr.Outline = On<W.Outline>(nameof(Font.Outline), font.Outline);
            rPr.Shadow = On<W.Shadow>(nameof(Font.Shadow), font.Shadow);
            rPr.Emboss = On<W.Emboss>(nameof(Font.Emboss), font.Emboss);
            rPr.Imprint = On<W.Imprint>(nameof(Font.Engrave), font.Engrave);
            rPr.NoProof = On<W.NoProof>(nameof(Font.NoProofing), font.NoProofing);
            rPr.Vanish = On<W.Vanish>(nameof(Font.Hidden), font.Hidden);
            if (font.IsSet(nameof(Font.Color))) { rPr.Color = new W.Color { Val = Hex(font.Color) }; }
            if (font.IsSet(nameof(Font.Spacing))) { rPr.Spacing = new W.Spacing { Val = (int)System.Math.Round(font.Spacing * 20) }; }
            if (font.IsSet(nameof(Font.Scaling))) { rPr.CharacterScale = new W.CharacterScale { Val = font.Scaling }; }
            if (font.IsSet(nameof(Font.Kerning))) { rPr.Kern = new W.Kern { Val = (uint)System.Math.Round(font.Kerning * 2) }; }
            if (font.IsSet(nameof(Font.Position))) { rPr.Position = new W.Position { Val = Half(font.Position) }; }
            if (font.IsSet(nameof(Font.Size))) { rPr.FontSize = new W.FontSize { Val = Half(font.Size) }; }
            if (font.IsSet(nameof(Font.SizeBi))) { rPr.FontSizeComplexScript = new W.FontSizeComplexScript { Val = Half(font.SizeBi) }; }
            if (font.IsSet(nameof(Font.HighlightColor)))
            {
                string name = DocxReader.Highlights.FirstOrDefault(h => h.Value.ToArgb() == font.HighlightColor.ToArgb() && !font.HighlightColor.IsEmpty).Key;
                rPr.Highlight = name == null ? null : new W.Highlight { Val = new EnumValue<W.HighlightColorValues>(new W.HighlightColorValues(name)) };
            }

            if (font.IsSet(nameof(Font.Underline)) || font.IsSet(nameof(Font.UnderlineColor)))
            {
                string name = font.Underline.ToString();
                rPr.Underline = new W.Underline { Val = new W.UnderlineValues(char.ToLowerInvariant(name[0]) + name.Substring(1)), Color = font.UnderlineColor.IsEmpty ? null : new StringValue(Hex(font.UnderlineColor)) };
            }

            if (font.IsSet(nameof(Font.Border)) && font.Border.IsVisible)
            {
                // A visible border is always written as a single line whatever its LineStyle,
                // whereas Aspose.Words writes the border's own style.
                rPr.Border = new W.Border { Val = W.BorderValues.Single, Color = Hex(font.Border.Color), Size = (uint)(font.Border.LineWidth * 8), Space = (uint)font.Border.DistanceFromText, Shadow = font.Border.Shadow };
            }

            if (font.IsSet(nameof(Font.Shading)) && !font.Shading.BackgroundPatternColor.IsEmpty)
            {
                // Shading is written as a clear pattern with the fill colour alone, whereas
                // Aspose.Words also writes its texture and foreground colour.
                rPr.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Fill = Hex(font.Shading.BackgroundPatternColor) };
            }

            if (font.IsSet(nameof(Font.Superscript)) || font.IsSet(nameof(Font.Subscript)))
            {
                rPr.VerticalTextAlignment = new W.VerticalTextAlignment { Val = font.Superscript ? W.VerticalPositionValues.Superscript : font.Subscript ? W.VerticalPositionValues.Subscript : W.VerticalPositionValues.Baseline };
            }

            rPr.RightToLeftText = On<W.RightToLeftText>(nameof(Font.Bidi), font.Bidi);
            rPr.ComplexScript = On<W.ComplexScript>(nameof(Font.ComplexScript), font.ComplexScript);
            if (font.IsSet(nameof(Font.LocaleId)) || font.IsSet(nameof(Font.LocaleIdBi)) || font.IsSet(nameof(Font.LocaleIdFarEast)))
            {
                rPr.Languages = new W.Languages { Val = CultureName(font.LocaleId) };
                if (font.IsSet(nameof(Font.LocaleIdBi)))
                {
                    rPr.Languages.Bidi = CultureName(font.LocaleIdBi);
                }

                if (font.IsSet(nameof(Font.LocaleIdFarEast)))
                {
                    rPr.Languages.EastAsia = CultureName(font.LocaleIdFarEast);
                }
            }

            return rPr;
        }

        static string CultureName(int lcid)
        {
            try
            {
                return new CultureInfo(lcid).Name;
            }
            catch (CultureNotFoundException)
            {
                return "en-US";
            }
        }
    }
}
