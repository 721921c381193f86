// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): writes a presentation as .pptx through
// DocumentFormat.OpenXml (one blank master and layout, a theme, the slides with their shapes,
// the document properties).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Slides
{
    /// <summary>
    /// Stands in for Aspose's own .pptx export and writes far less: one blank master and layout
    /// with a fixed Office theme, and every slide points to that single layout.
    /// </summary>
    internal class PresentationMLWriter
    {
        private static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private const string VideoRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/video";
        private const long Emu = 12700;

        private readonly PresentationDocument _document;
        private readonly Dictionary<ISlide, SlidePart> _slideParts = new Dictionary<ISlide, SlidePart>();
        private SlidePart _part;
        private int _id;

        private PresentationMLWriter(PresentationDocument document)
        {
            _document = document;
        }

        public static void Write(Presentation presentation, string fileName)
        {
            using (var document = PresentationDocument.Create(fileName, PresentationDocumentType.Presentation))
                new PresentationMLWriter(document).WritePresentation(presentation);
        }

        private void WritePresentation(Presentation presentation)
        {
            var presentationPart = _document.AddPresentationPart();
            var masterPart = presentationPart.AddNewPart<SlideMasterPart>();
            var layoutPart = masterPart.AddNewPart<SlideLayoutPart>();
            layoutPart.AddPart(masterPart);
            var themePart = masterPart.AddNewPart<ThemePart>();
            presentationPart.AddPart(themePart);
            Save(themePart, XElement.Parse(Theme));
            Save(layoutPart, new XElement(P + "sldLayout", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R), new XAttribute("type", "blank"),
                new XElement(P + "cSld", new XAttribute("name", "Blank"), EmptyTree()),
                new XElement(P + "clrMapOvr", new XElement(A + "masterClrMapping"))));
            Save(masterPart, new XElement(P + "sldMaster", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R),
                new XElement(P + "cSld", EmptyTree()),
                new XElement(P + "clrMap", "bg1=lt1 tx1=dk1 bg2=lt2 tx2=dk2 accent1=accent1 accent2=accent2 accent3=accent3 accent4=accent4 accent5=accent5 accent6=accent6 hlink=hlink folHlink=folHlink"
                    .Split(' ').Select(p => new XAttribute(p.Split('=')[0], p.Split('=')[1]))),
                new XElement(P + "sldLayoutIdLst", new XElement(P + "sldLayoutId", new XAttribute("id", 2147483649u), new XAttribute(R + "id", masterPart.GetIdOfPart(layoutPart))))));

            foreach (var slide in presentation.Slides)
            {
                var slidePart = presentationPart.AddNewPart<SlidePart>();
                slidePart.AddPart(layoutPart);
                _slideParts[slide] = slidePart;
            }
            foreach (var slide in presentation.Slides)
                WriteSlide(slide);

            var size = presentation.SlideSize.Size;
            uint slideId = 256;
            Save(presentationPart, new XElement(P + "presentation", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R),
                new XElement(P + "sldMasterIdLst", new XElement(P + "sldMasterId", new XAttribute("id", 2147483648u), new XAttribute(R + "id", presentationPart.GetIdOfPart(masterPart)))),
                presentation.Slides.Count == 0 ? null : new XElement(P + "sldIdLst", presentation.Slides.Select(s =>
                    new XElement(P + "sldId", new XAttribute("id", slideId++), new XAttribute(R + "id", presentationPart.GetIdOfPart(_slideParts[s]))))),
                new XElement(P + "sldSz", new XAttribute("cx", ToEmu(size.Width)), new XAttribute("cy", ToEmu(size.Height))),
                new XElement(P + "notesSz", new XAttribute("cx", 6858000), new XAttribute("cy", 9144000))));

            WriteProperties((DocumentProperties)presentation.DocumentProperties);
        }

        private void WriteProperties(DocumentProperties properties)
        {
            var package = _document.PackageProperties;
            package.Title = properties.Title;
            package.Creator = properties.Author;
            package.Subject = properties.Subject;
            package.Keywords = properties.Keywords;
            package.Category = properties.Category;
            package.Description = properties.Comments;
            XNamespace ep = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
            Save(_document.AddExtendedFilePropertiesPart(), new XElement(ep + "Properties",
                new XElement(ep + "Application", "Microsoft Office PowerPoint"),
                properties.Manager == null ? null : new XElement(ep + "Manager", properties.Manager),
                properties.Company == null ? null : new XElement(ep + "Company", properties.Company),
                properties.HyperlinkBase == null ? null : new XElement(ep + "HyperlinkBase", properties.HyperlinkBase)));
            if (properties.CustomProperties.Count == 0)
                return;
            XNamespace cp = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
            XNamespace vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
            int pid = 2;
            Save(_document.AddCustomFilePropertiesPart(), new XElement(cp + "Properties", new XAttribute(XNamespace.Xmlns + "vt", vt),
                properties.CustomProperties.Select(p => new XElement(cp + "property", new XAttribute("fmtid", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"),
                    new XAttribute("pid", pid++), new XAttribute("name", p.Key), new XElement(vt + "lpwstr", p.Value ?? string.Empty)))));
        }

        private void WriteSlide(ISlide slide)
        {
            _part = _slideParts[slide];
            _id = 1;
            var tree = EmptyTree();
            foreach (var shape in slide.Shapes)
                tree.Add(WriteShape(shape));
            Save(_part, new XElement(P + "sld", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R),
                new XElement(P + "cSld", tree),
                new XElement(P + "clrMapOvr", new XElement(A + "masterClrMapping"))));
        }

        private XElement WriteShape(IShape shape)
        {
            int id = ++_id;
            var name = new XElement(P + "cNvPr", new XAttribute("id", id), new XAttribute("name", shape.GetType().Name + " " + id),
                shape.AlternativeText == null ? null : new XAttribute("descr", shape.AlternativeText), Hyperlink(shape.HyperlinkClick));
            switch (shape)
            {
                case Table table:
                    return new XElement(P + "graphicFrame",
                        new XElement(P + "nvGraphicFramePr", name, new XElement(P + "cNvGraphicFramePr", new XElement(A + "graphicFrameLocks", new XAttribute("noGrp", 1))), new XElement(P + "nvPr")),
                        new XElement(P + "xfrm", Offset(shape), Extent(shape)),
                        new XElement(A + "graphic", new XElement(A + "graphicData", new XAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/table"),
                            new XElement(A + "tbl", new XElement(A + "tblPr"),
                                new XElement(A + "tblGrid", table.ColumnWidths.Select(w => new XElement(A + "gridCol", new XAttribute("w", ToEmu(w))))),
                                table.RowHeights.Select((h, row) => new XElement(A + "tr", new XAttribute("h", ToEmu(h)),
                                    table.ColumnWidths.Select((w, column) => WriteCell(table[column, row]))))))));
                case VideoFrame video:
                    return WritePicture(name, video, VideoFile(video));
                case PictureFrame picture:
                    return WritePicture(name, picture, null);
                default:
                    var auto = (AutoShape)shape;
                    return new XElement(P + "sp",
                        new XElement(P + "nvSpPr", name, new XElement(P + "cNvSpPr"), new XElement(P + "nvPr")),
                        new XElement(P + "spPr", new XElement(A + "xfrm", Flip("flipH", shape.Frame.FlipH), Flip("flipV", shape.Frame.FlipV), Offset(shape), Extent(shape)),
                            new XElement(A + "prstGeom", new XAttribute("prst", auto.ShapeType == ShapeType.Line ? "line" : "rect"), new XElement(A + "avLst")),
                            Fill(auto.FillFormat), Line(A + "ln", auto.LineFormat)));
            }
        }

        private XElement WritePicture(XElement name, PictureFrame picture, XElement[] media)
        {
            var image = picture.PictureFormat.Picture.Image;
            return new XElement(P + "pic",
                new XElement(P + "nvPicPr", name, new XElement(P + "cNvPicPr", new XElement(A + "picLocks", new XAttribute("noChangeAspect", 1))), new XElement(P + "nvPr", media)),
                new XElement(P + "blipFill", new XElement(A + "blip", new XAttribute(R + "embed", ImageId(image?.BinaryData ?? PosterImage()))),
                    picture.PictureFormat.PictureFillMode == PictureFillMode.Tile ? new XElement(A + "tile") : new XElement(A + "stretch", new XElement(A + "fillRect"))),
                new XElement(P + "spPr", new XElement(A + "xfrm", Offset(picture), Extent(picture)),
                    new XElement(A + "prstGeom", new XAttribute("prst", "rect"), new XElement(A + "avLst"))));
        }

        /// <summary>
        /// The video of a frame: its data as a media part of the package, or its address.
        /// </summary>
        private XElement[] VideoFile(VideoFrame video)
        {
            if (video.EmbeddedVideo == null)
            {
                if (string.IsNullOrEmpty(video.LinkPathLong))
                    return null;
                var link = _part.AddExternalRelationship(VideoRelationship, new Uri(video.LinkPathLong, UriKind.RelativeOrAbsolute));
                return new[] { new XElement(A + "videoFile", new XAttribute(R + "link", link.Id)) };
            }
            var media = _document.CreateMediaDataPart("video/mp4", ".mp4");
            using (var stream = new MemoryStream(video.EmbeddedVideo.BinaryData))
                media.FeedData(stream);
            var videoReference = _part.AddVideoReferenceRelationship(media);
            XNamespace p14 = "http://schemas.microsoft.com/office/powerpoint/2010/main";
            var mediaReference = _part.AddMediaReferenceRelationship(media);
            return new[]
            {
                new XElement(A + "videoFile", new XAttribute(R + "link", videoReference.Id)),
                new XElement(P + "extLst", new XElement(P + "ext", new XAttribute("uri", "{DAA4B4D4-6D71-4841-9C94-3DE7FCFB9230}"),
                    new XElement(p14 + "media", new XAttribute(XNamespace.Xmlns + "p14", p14), new XAttribute(R + "embed", mediaReference.Id))))
            };
        }

        private XElement WriteCell(ICell cell)
        {
            return new XElement(A + "tc",
                new XElement(A + "txBody", new XElement(A + "bodyPr"), new XElement(A + "lstStyle"), cell.TextFrame.Paragraphs.Select(WriteParagraph)),
                new XElement(A + "tcPr",
                    new XAttribute("marL", ToEmu(cell.MarginLeft)), new XAttribute("marR", ToEmu(cell.MarginRight)),
                    new XAttribute("marT", ToEmu(cell.MarginTop)), new XAttribute("marB", ToEmu(cell.MarginBottom)),
                    cell.TextAnchorType == TextAnchorType.Center ? new XAttribute("anchor", "ctr") : cell.TextAnchorType == TextAnchorType.Bottom ? new XAttribute("anchor", "b") : null,
                    Line(A + "lnL", cell.BorderLeft), Line(A + "lnR", cell.BorderRight), Line(A + "lnT", cell.BorderTop), Line(A + "lnB", cell.BorderBottom),
                    Fill(cell.FillFormat)));
        }

        private XElement WriteParagraph(IParagraph paragraph)
        {
            var format = paragraph.ParagraphFormat;
            // JustifyLow and Distributed get no algn attribute here, while Aspose saves them as
            // justLow and dist.
            string align = format.Alignment == TextAlignment.Center ? "ctr" : format.Alignment == TextAlignment.Right ? "r"
                : format.Alignment == TextAlignment.Justify ? "just" : format.Alignment == TextAlignment.Left ? "l" : null;
            return new XElement(A + "p",
                new XElement(A + "pPr", align == null ? null : new XAttribute("algn", align), format.Indent == 0 ? null : new XAttribute("indent", ToEmu(format.Indent))),
                paragraph.Portions.Select(WritePortion));
        }

        private XElement WritePortion(IPortion portion)
        {
            var format = portion.PortionFormat;
            return new XElement(A + "r",
                new XElement(A + "rPr", new XAttribute("lang", "en-US"),
                    float.IsNaN(format.FontHeight) ? null : new XAttribute("sz", Math.Max(100, (int)Math.Round(format.FontHeight * 100))),
                    format.FontBold == NullableBool.NotDefined ? null : new XAttribute("b", format.FontBold == NullableBool.True ? 1 : 0),
                    format.FontItalic == NullableBool.NotDefined ? null : new XAttribute("i", format.FontItalic == NullableBool.True ? 1 : 0),
                    format.FontUnderline == TextUnderlineType.NotDefined ? null : new XAttribute("u", format.FontUnderline == TextUnderlineType.Single ? "sng" : "none"),
                    format.StrikethroughType == TextStrikethroughType.NotDefined ? null : new XAttribute("strike", format.StrikethroughType == TextStrikethroughType.Single ? "sngStrike" : "noStrike"),
                    format.Escapement == 0 ? null : new XAttribute("baseline", (int)(format.Escapement * 1000)),
                    format.LineFormat.FillFormat.FillType == FillType.NotDefined ? null : Line(A + "ln", format.LineFormat),
                    Fill(format.FillFormat),
                    format.HighlightColor.ColorType == ColorType.NotDefined ? null : new XElement(A + "highlight", Color(format.HighlightColor.Color)),
                    format.LatinFont == null ? null : new XElement(A + "latin", new XAttribute("typeface", format.LatinFont.FontName)),
                    Hyperlink(format.HyperlinkClick)),
                new XElement(A + "t", portion.Text ?? string.Empty));
        }

        private XElement Fill(IFillFormat fill)
        {
            // Pattern and Group fills write no fill element, unlike Aspose, which saves pattern
            // fills.
            switch (fill.FillType)
            {
                case FillType.NoFill:
                    return new XElement(A + "noFill");
                case FillType.Solid:
                    return new XElement(A + "solidFill", Color(fill.SolidFillColor.Color));
                case FillType.Gradient:
                    // The gradient is always linear at angle 0, whatever GradientShape says, while
                    // Aspose also saves radial, rectangle and path gradients. Positions are scaled
                    // by the largest stop, never by less than 1: stops 0 and 0.5 give pos 0 and
                    // 50000, stops 0 and 50 give 0 and 100000.
                    float last = Math.Max(1, fill.GradientFormat.GradientStops.Max(s => s.Position));
                    return new XElement(A + "gradFill", new XElement(A + "gsLst", fill.GradientFormat.GradientStops.Select(s =>
                        new XElement(A + "gs", new XAttribute("pos", (int)(s.Position / last * 100000)), Color(s.Color)))), new XElement(A + "lin", new XAttribute("ang", 0)));
                case FillType.Picture:
                    var picture = fill.PictureFillFormat;
                    return new XElement(A + "blipFill", new XElement(A + "blip", new XAttribute(R + "embed", ImageId(picture.Picture.Image.BinaryData))),
                        picture.PictureFillMode == PictureFillMode.Tile ? new XElement(A + "tile") : new XElement(A + "stretch", new XElement(A + "fillRect",
                            new XAttribute("l", (int)(picture.StretchOffsetLeft * 1000)), new XAttribute("t", (int)(picture.StretchOffsetTop * 1000)),
                            new XAttribute("r", (int)(picture.StretchOffsetRight * 1000)), new XAttribute("b", (int)(picture.StretchOffsetBottom * 1000)))));
                default:
                    return null;
            }
        }

        private XElement Line(XName name, ILineFormat line)
        {
            // Only Dash, Dot, DashDot, SystemDashDotDot and Solid are mapped, Dot to the system
            // dot; any other dash style writes no prstDash, unlike Aspose, which saves each of
            // them. Line Style is never written either, so compound lines come out single.
            string dash = line.DashStyle == LineDashStyle.Dash ? "dash" : line.DashStyle == LineDashStyle.Dot ? "sysDot" : line.DashStyle == LineDashStyle.DashDot ? "dashDot"
                : line.DashStyle == LineDashStyle.SystemDashDotDot ? "sysDashDotDot" : line.DashStyle == LineDashStyle.Solid ? "solid" : null;
            var fill = line.FillFormat.FillType == FillType.Solid ? new XElement(A + "solidFill", Color(line.FillFormat.SolidFillColor.Color))
                : line.FillFormat.FillType == FillType.NoFill ? new XElement(A + "noFill") : null;
            return new XElement(name, double.IsNaN(line.Width) ? null : new XAttribute("w", ToEmu(line.Width)), fill,
                dash == null ? null : new XElement(A + "prstDash", new XAttribute("val", dash)));
        }

        private static XElement Color(Color color)
        {
            return new XElement(A + "srgbClr", new XAttribute("val", (color.ToArgb() & 0xFFFFFF).ToString("X6")),
                color.A == 255 ? null : new XElement(A + "alpha", new XAttribute("val", color.A * 100000 / 255)));
        }

        private XElement Hyperlink(Hyperlink hyperlink)
        {
            if (hyperlink == null)
                return null;
            if (hyperlink.TargetSlide != null)
                return new XElement(A + "hlinkClick", new XAttribute(R + "id", _part.CreateRelationshipToPart(_slideParts[hyperlink.TargetSlide])), new XAttribute("action", "ppaction://hlinksldjump"));
            var relationship = _part.AddHyperlinkRelationship(new Uri(hyperlink.ExternalUrl, UriKind.RelativeOrAbsolute), true);
            return new XElement(A + "hlinkClick", new XAttribute(R + "id", relationship.Id));
        }

        private string ImageId(byte[] data)
        {
            // Each call adds a new image part typed PNG, even for JPEG bytes or an image already
            // used, while Aspose stores each image of the collection once and shares it.
            var imagePart = _part.AddImagePart(ImagePartType.Png);
            using (var stream = new MemoryStream(data))
                imagePart.FeedData(stream);
            return _part.GetIdOfPart(imagePart);
        }

        private static byte[] PosterImage()
        {
            using (var bitmap = new Bitmap(16, 9))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.Black);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static XAttribute Flip(string name, NullableBool flip) => flip == NullableBool.True ? new XAttribute(name, 1) : null;

        private static XElement Offset(IShape shape) => new XElement(A + "off", new XAttribute("x", ToEmu(shape.X)), new XAttribute("y", ToEmu(shape.Y)));
        private static XElement Extent(IShape shape) => new XElement(A + "ext", new XAttribute("cx", ToEmu(shape.Width)), new XAttribute("cy", ToEmu(shape.Height)));
        private static long ToEmu(double points) => (long)Math.Round(points * Emu);

        private static XElement EmptyTree()
        {
            return new XElement(P + "spTree",
                new XElement(P + "nvGrpSpPr", new XElement(P + "cNvPr", new XAttribute("id", 1), new XAttribute("name", "")), new XElement(P + "cNvGrpSpPr"), new XElement(P + "nvPr")),
                new XElement(P + "grpSpPr"));
        }

        private static void Save(OpenXmlPart part, XElement root)
        {
            using (var stream = part.GetStream(FileMode.Create))
                new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Save(stream);
        }

        private const string Theme = @"<a:theme xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' name='Office Theme'><a:themeElements>
<a:clrScheme name='Office'><a:dk1><a:srgbClr val='000000'/></a:dk1><a:lt1><a:srgbClr val='FFFFFF'/></a:lt1><a:dk2><a:srgbClr val='1F497D'/></a:dk2><a:lt2><a:srgbClr val='EEECE1'/></a:lt2>
<a:accent1><a:srgbClr val='4F81BD'/></a:accent1><a:accent2><a:srgbClr val='C0504D'/></a:accent2><a:accent3><a:srgbClr val='9BBB59'/></a:accent3><a:accent4><a:srgbClr val='8064A2'/></a:accent4>
<a:accent5><a:srgbClr val='4BACC6'/></a:accent5><a:accent6><a:srgbClr val='F79646'/></a:accent6><a:hlink><a:srgbClr val='0000FF'/></a:hlink><a:folHlink><a:srgbClr val='800080'/></a:folHlink></a:clrScheme>
<a:fontScheme name='Office'><a:majorFont><a:latin typeface='Calibri'/><a:ea typeface=''/><a:cs typeface=''/></a:majorFont><a:minorFont><a:latin typeface='Calibri'/><a:ea typeface=''/><a:cs typeface=''/></a:minorFont></a:fontScheme>
<a:fmtScheme name='Office'><a:fillStyleLst><a:solidFill><a:schemeClr val='phClr'/></a:solidFill><a:solidFill><a:schemeClr val='phClr'/></a:solidFill><a:solidFill><a:schemeClr val='phClr'/></a:solidFill></a:fillStyleLst>
<a:lnStyleLst><a:ln w='9525'><a:solidFill><a:schemeClr val='phClr'/></a:solidFill></a:ln><a:ln w='25400'><a:solidFill><a:schemeClr val='phClr'/></a:solidFill></a:ln><a:ln w='38100'><a:solidFill><a:schemeClr val='phClr'/></a:solidFill></a:ln></a:lnStyleLst>
<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst>
<a:bgFillStyleLst><a:solidFill><a:schemeClr val='phClr'/></a:solidFill><a:solidFill><a:schemeClr val='phClr'/></a:solidFill><a:solidFill><a:schemeClr val='phClr'/></a:solidFill></a:bgFillStyleLst></a:fmtScheme>
</a:themeElements></a:theme>";
    }
}
