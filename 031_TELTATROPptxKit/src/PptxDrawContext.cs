/*
 * Turns drawing calls from a layout pass into shapes on one Aspose.Slides slide instead of pixels.
 * Most structures opened by BeginStructure become a one-cell table pushed on _structureStack, and
 * DrawGlyphs appends text portions to the last paragraph of the innermost table's cell, so text
 * shows only while such a structure is open. Positions are made absolute by adding the offsets of
 * _transform, and Save and Restore keep transform and clip snapshots on a stack. Images, lines,
 * filled rectangles, borders, videos and hyperlink hotspots are added as separate shapes in call
 * order, so later calls sit above earlier ones.
 */
using Aspose.Slides;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.XPath;

namespace TELTATRO.PptxKit;

public class PptxDrawContext : DrawInnerContext, IPptxDrawContext {
	
	private Presentation _presentation;
	private ISlide _slide;
	/// <summary>
	/// Positions are shifted by its OffsetX and OffsetY; FillPolygon instead maps each point
	/// through a translated clone of it.
	/// </summary>
	private Matrix _transform = new Matrix();
	/// <summary>
	/// Scratch matrix, rebuilt from _transform for each point in FillPolygon.
	/// </summary>
	private Matrix _textTransform = new Matrix();
	/// <summary>
	/// Handed, with the presentation's slides, to every hyperlink set in this class.
	/// </summary>
	private IDictionary<string, BookmarkInfo> _bookmarkMap;
	/// <summary>
	/// Open structures; DrawGlyphs, DrawImage and BeginStructure look at its current shape.
	/// </summary>
	private PptxStructElementStack _structureStack = new PptxStructElementStack();
	/// <summary>
	/// Snapshots made by Save; Restore pops the top one.
	/// </summary>
	private Stack<PptxDrawContextState> _stateStack = new Stack<PptxDrawContextState>();
	
	public bool SupportsHeaderFooter { get; set; } = true;

	public PptxDrawContext(Presentation presentation, ISlide slide, SizeF size, IDictionary<string, BookmarkInfo> bookmarkMap) {
		_presentation = presentation;
		_slide = slide;
		_bookmarkMap = bookmarkMap;
		// The size is set on the presentation, so it applies to every slide, not only _slide.
		_presentation.SlideSize.SetSize(size.Width, size.Height, SlideSizeScaleType.EnsureFit);
	}

	public Matrix Transform {
		get {
			return _transform;
		}
	}
	
	private RectangleF? _clip;
	
	public RectangleF? Clip {
		get {
			return _clip;
		}
	}

	public List<RectangleF> HyperlinkBounds { get; set; }
	
	public System.Drawing.Text.TextRenderingHint TextRenderingHint { get; set; }
	
	public float WidthSum { get; set; }
	
	/// <summary>
	/// Adds a rectangle as the clickable area with transparent fill and outline; only the transform
	/// offset is applied, not the clip.
	/// </summary>
	public void AddHyperlink(float x, float y, float w, float h, IUrl hyperlink) {
		x += _transform.OffsetX;
		y += _transform.OffsetY;
		var rect = _slide.Shapes.AddAutoShape(ShapeType.Rectangle, x, y, w, h);
		rect.FillFormat.FillType = FillType.Solid;
		rect.FillFormat.SolidFillColor.Color = Color.Transparent;
		rect.LineFormat.FillFormat.FillType = FillType.Solid;
		rect.LineFormat.FillFormat.SolidFillColor.Color = Color.Transparent;
		SetHyperlink(rect, hyperlink);
	}
	
	private void SetHyperlink(IHyperlinkContainer hyperlinkContainer, IUrl hyperlink) {
		hyperlinkContainer.SetHyperlink(hyperlink, _bookmarkMap, _presentation.Slides);
	}

	public void BeginArtifact() {
	}

	public void Commit() {
	}

	/// <summary>
	/// Borders are drawn as a separate empty one-cell table over the painter's bounds, offset but
	/// not clipped.
	/// </summary>
	public void DrawBorders(CssBorderPainter painter) {
		_slide.Shapes
			.AddEmptyTable(TransformBoundsF(painter.Bounds))[0, 0]
			.SetBorders(painter.Border);
	}
	
	public void DrawGlyphs(string text, System.Drawing.Font font, Brush brush, float x, float y, float[] widths, IInheritedStyle style) { // ignores x and y
		// Text needs an open table-shaped structure; without one the call does nothing, and the
		// cell, not x and y, decides where text sits.
		if (_structureStack.GetCurrentShape() is not ITable table) {
			return;
		}
		// Redaction is a style value compared without case; redacted text becomes dots in black on
		// a black highlight.
		bool redacted = style.Style.Redacted.EqualsIgnoreCase("redacted");
		text = StringHelpers.NormalizeWhiteSpace(text);
		// Example: "ab c" with widths [5, 0, 3] keeps 'a' and the space, giving "a ", or ".." when
		// redacted.
		text = ProcessText(text, widths, redacted);
		var portion = new Portion(text);
		portion.PortionFormat.FillFormat.FillType = FillType.Solid;
		portion.PortionFormat.FillFormat.SolidFillColor.Color = redacted ? Color.Black : brush.ToColor();
		portion.PortionFormat.LineFormat.FillFormat.FillType = FillType.NoFill;
		portion.PortionFormat.LatinFont = new FontData(font.Name);
		// The size in points is converted to a pixel value and then reduced by 2 percent.
		portion.PortionFormat.FontHeight = new Value(font.SizeInPoints, Unit.Point).ToUnit(Unit.Pixel).NumberValue * 0.98f;
		portion.PortionFormat.FontBold = font.Bold ? NullableBool.True : NullableBool.False;
		portion.PortionFormat.FontItalic = font.Italic ? NullableBool.True : NullableBool.False;
		// The structure stack resolves strikethrough, underline, vertical alignment and highlight
		// color for this style.
		portion.PortionFormat.StrikethroughType = _structureStack.GetLineThrough(style) == CssDecoration.LineThrough ? TextStrikethroughType.Single : TextStrikethroughType.None;
		portion.PortionFormat.FontUnderline = _structureStack.GetUnderline(style) == CssDecoration.Underline ? TextUnderlineType.Single : TextUnderlineType.None;
		portion.PortionFormat.Escapement = _structureStack.GetVerticalAlign(style).ToEscapement();
		portion.PortionFormat.HighlightColor.Color = redacted ? Color.Black : _structureStack.GetBackgroundColor(style);
		// Only the innermost hyperlink applies to the portion.
		if (HyperlinkStack.Any()) {
			SetHyperlink(portion.PortionFormat, HyperlinkStack.Peek());
		}
		// Indent is rewritten for every portion, so the last portion's text-indent wins, or 0 when
		// none is set; alignment is set only by the first portion that finds it undefined.
		var paragraph = table[0, 0].TextFrame.Paragraphs.Last() as Paragraph;
		paragraph.ParagraphFormat.Indent = style.Style.TextIndent?.ToUnit(Unit.Pixel).NumberValue ?? 0.0f;
		if (paragraph.ParagraphFormat.Alignment == TextAlignment.NotDefined) {
			paragraph.ParagraphFormat.Alignment = style.TextAlign.ToTextAlignment();
		}
		paragraph.Portions.Add(portion);
	}

	/// <summary>
	/// Builds the text to show, keeping or masking characters by their measured widths.
	/// </summary>
	private string ProcessText(string text, float[] widths, bool redacted) {
		var newText = new List<char>();
		for (int i = 0; i < text.Length; i++) {
			// Characters with zero width, and any past the end of widths, are dropped; a null
			// widths array keeps every character.
			if (widths == null || (i < widths.Length && widths[i] > 0)) {
				newText.Add(redacted ? '.' : text[i]);
			}
		}
		return new string(newText.ToArray());
	}
	
	public void DrawImage(CustomImage customImage, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit, ImageAttributes imageAttr, string altText = null) {
		DrawImage(customImage.Image, destRect, srcRect, srcUnit, imageAttr, altText);
	}
	
	public void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit, ImageAttributes imageAttr, string altText = null) {
		if (image == null) {
			return;
		}
		// Images drawn while a video frame is the current structure are not added.
		if (_structureStack.GetCurrentShape() is IVideoFrame) {
			return;
		}
		// TransformBounds clips and then offsets the rectangle, and Stretch fits the whole image
		// into the result.
		destRect = TransformBounds(destRect);
		var pictureFrame = AddPictureFrame(image, destRect, destRect.X, destRect.Y, PictureFillMode.Stretch, altText);
		if (HyperlinkStack.Any()) {
			SetHyperlink(pictureFrame, HyperlinkStack.Peek());
		}
	}
	
	private IPPImage AddImage(Image image) {
		return _presentation.Images.AddScaledImage(image);
	}
	
	/// <summary>
	/// Adds the image to the presentation first, then a picture frame on this slide that uses it.
	/// </summary>
	private IPictureFrame AddPictureFrame(Image image, Rectangle destRect, float x, float y, PictureFillMode pictureFillMode, string altText = null) {
		var iimage = AddImage(image);
		return _slide.Shapes.AddPictureFrame(iimage, destRect, x, y, pictureFillMode, altText);
	}
	
	/// <summary>
	/// Only local files are embedded; other URLs add nothing here.
	/// </summary>
	public void DrawVideo(IUrl url, Rectangle destRect, XmlNode srcNode) {
		if (url == null || url.IsEmpty) {
			return;
		}
		var destRectF = TransformBoundsF(destRect);
		try {
			if (url.IsLocalFile) {
				var fileName = url.ToFileSystemPath();
				using var stream = new FileStream(fileName, FileMode.Open);
				// ReadStreamAndRelease lets the presentation read the file stream, and the using
				// declaration closes it when the try block ends.
				var video = _presentation.Videos.AddVideo(stream, LoadingStreamBehavior.ReadStreamAndRelease);
				var videoFrame = _slide.Shapes.AddVideoFrame(destRectF.X, destRectF.Y, destRectF.Width, destRectF.Height, video);
				videoFrame.ApplySettings(srcNode);
				// A Windows shell thumbnail, when the file has one, becomes the frame's picture.
				var thumbnail = ShellFile.FromFilePath(fileName)?.Thumbnail?.Bitmap;
				if (thumbnail != null) {
					videoFrame.PictureFormat.Picture.Image = AddImage(thumbnail);
				}
			}
		}
		catch {
			// Any failure, such as a missing or locked file, is logged as a warning and drawing
			// continues.
			this.ExecContext.LogLine("Warning: Could not insert local video `" + url.GetFileNameAndExtension() + "' into output.");
		}
	}

	public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) {
		var x = x1 + _transform.OffsetX;
		var y = y1 + _transform.OffsetY;
		// Example: from (10, 10) to (0, 20) with zero offset, w = -10 and h = 10, so the frame
		// starts at (0, 10) with size 10 by 10.
		var w = x2 - x1;
		var h = y2 - y1;
		var x0 = w <= 0 ? x + w : x;
		var y0 = h <= 0 ? y + h : y;
		var line = _slide.Shapes.AddAutoShape(ShapeType.Line, x0, y0, Math.Abs(w), Math.Abs(h));
		// A vertical flip is set when exactly one of w and h is negative, so the line runs between
		// the other two corners; in the example it goes from top right to bottom left.
		line.Frame = new ShapeFrame(x0, y0, Math.Abs(w), Math.Abs(h), NullableBool.False, (w < 0) != (h < 0) ? NullableBool.True : NullableBool.False, 0);
		line.LineFormat.Style = LineStyle.Single;
		line.LineFormat.Width = pen.Width;
		line.LineFormat.DashStyle = pen.DashStyle.ToLineDashStyle();
		line.LineFormat.FillFormat.FillType = FillType.Solid;
		line.LineFormat.FillFormat.SolidFillColor.Color = pen.Color;
	}
	
	public void DrawPath(Pen pen, GraphicsPath path) {
	}
	
	public void DrawString(string text, Font font, Brush brush, float x, float y) {
	}
	
	public void EndArtifact() {
	}

	public void FillPath(Brush b, GraphicsPath path) {
	}
	
	/// <summary>
	/// Fills the points' bounding box with a rectangle and does not draw the polygon's exact shape.
	/// The min and max start at the first point.
	/// </summary>
	public void FillPolygon(Brush brush, PointF[] points) {
		if (points == null || points.Length == 0) {
			return;
		}
		
		float x = points[0].X;
		float y = points[0].Y;

		float xmin = 0.0f;
		float ymin = 0.0f;

		float xmax = 0.0f;
		float ymax = 0.0f;
		
		// A point's position is the OffsetX and OffsetY of a clone of _transform translated by
		// that point.
		_textTransform = _transform.Clone();
		_textTransform.Translate(x, y);
		xmin = _textTransform.OffsetX;
		ymin = _textTransform.OffsetY;
		xmax = _textTransform.OffsetX;
		ymax = _textTransform.OffsetY;
		// Example: rectangle (10, 20, 30, 40) with offset (5, 5) gives points from (15, 25) to
		// (45, 65), so w = 30 and h = 40.
		for (int i = points.Length - 1; i >= 0; i--) {
			x = points[i].X;
			y = points[i].Y;
			_textTransform = _transform.Clone();
			_textTransform.Translate(x, y);
			xmin = Math.Min(xmin, _textTransform.OffsetX);
			ymin = Math.Min(ymin, _textTransform.OffsetY);
			xmax = Math.Max(xmax, _textTransform.OffsetX);
			ymax = Math.Max(ymax, _textTransform.OffsetY);
		}

		var w = xmax - xmin;
		var h = ymax - ymin;

		// After the loop, x and y hold points[0], so the shape's corner is the first point mapped;
		// for RectangleToPoints that is the top-left corner.
		_textTransform = _transform.Clone();
		_textTransform.Translate(x, y);
		var fill = _slide?.Shapes?.AddAutoShape(ShapeType.Rectangle, _textTransform.OffsetX, _textTransform.OffsetY, w, h);
		// Fill and outline share the brush color, which is empty for non-solid brushes;
		// SetGradient then replaces the fill for linear gradient brushes.
		fill.FillFormat.FillType = FillType.Solid;
		fill.FillFormat.SolidFillColor.Color = brush.ToColor();
		fill.LineFormat.FillFormat.FillType = FillType.Solid;
		fill.LineFormat.FillFormat.SolidFillColor.Color = brush.ToColor();
		SetGradient(fill, brush);
	}
	
	/// <summary>
	/// Replaces a shape's fill with a linear gradient when the brush is a LinearGradientBrush that
	/// has colors.
	/// </summary>
	private static void SetGradient(IAutoShape shape, Brush brush) {
		if (brush is LinearGradientBrush linearGradientBrush) {
			var linearColors = linearGradientBrush.LinearColors;
			if (linearColors.Length > 0) {
				shape.FillFormat.FillType = FillType.Gradient;
				shape.FillFormat.GradientFormat.GradientShape = GradientShape.Linear;
				for (int i = 0; i < linearColors.Length; i++) {
					// Stop positions are the color indices, so two colors give stops at 0 and 1.
					shape.FillFormat.GradientFormat.GradientStops.Add(i, linearColors[i]);
				}
			}
		}
	}

	/// <summary>
	/// Texture brushes become pictures; any other brush becomes a rectangle through FillPolygon.
	/// </summary>
	public void FillRectangle(Brush b, Rectangle r) {
		if (b is TextureBrush textureBrush) {
			FillWithTexture(b as TextureBrush, r);
			return;
		}
		FillPolygon(b, RectangleToPoints(r));
	}
	
	public void FillWithTexture(TextureBrush tb, RectangleF r) {
		// Position and size are truncated to integers.
		var rect = new Rectangle(new Point((int) r.X, (int) r.Y), r.Size.ToSize());
		// Example: a 20 by 20 image filling a 100 by 20 area is tiled; an exact size match draws
		// it once.
		if (r.Width != tb.Image.Width || r.Height != tb.Image.Height) {
			FillWithTextureTile(tb, rect);
			return;
		}
		DrawImage(tb.Image, rect, rect, GraphicsUnit.Point, null);
	}
	
	private PointF[] RectangleToPoints(RectangleF r) {
		return new[] {
			new PointF(r.Left, r.Top),
			new PointF(r.Right, r.Top),
			new PointF(r.Right, r.Bottom),
			new PointF(r.Left, r.Bottom),
		};
	}
	
	private void FillWithTextureTile(TextureBrush tb, Rectangle r) {
		r = TransformBounds(r);
		AddPictureFrame(tb.Image, r, r.X, r.Y, PictureFillMode.Tile);
	}
	
	/// <summary>
	/// Explicit interface members forward to the base class, so IDrawContext callers and this class
	/// share one hyperlink stack and outer context.
	/// </summary>
	Stack<IUrl> IDrawContext.HyperlinkStack {
		get {
			return base.HyperlinkStack;
		}
		set {
			base.HyperlinkStack = value;
		}
	}
	
	DrawContext IDrawContext.OuterContext {
		get {
			return base.OuterContext;
		}
		set {
			base.OuterContext = value;
		}
	}

	public void FillRectangle(Brush b, RectangleF r) {
	}

	public void InjectBookmark(BookmarkInfo info) {
	}
	
	public void IntersectClip(GraphicsPath r) {
	}
	
	public void IntersectClip(Rectangle r) {
		IntersectClip(GraphicsHelper.ToRectangleF(r));
	}
	
	/// <summary>
	/// Clips accumulate by intersection, and disjoint rectangles give an empty rectangle. The clip
	/// is applied only through TransformBounds, which is used for images and textures.
	/// </summary>
	public void IntersectClip(RectangleF r) {
		if (_clip == null) {
			_clip = r;
		}
		else {
			_clip = RectangleF.Intersect(_clip.Value, r);
		}
	}

	/// <summary>
	/// Clip and transform come from the given state, but the stack pops whatever is on top, so Save
	/// and Restore must be paired last-in, first-out.
	/// </summary>
	public void Restore(IDrawContextState state) {
		var drawContextState = (PptxDrawContextState) state;
		_clip = drawContextState.Clip;
		_transform = drawContextState.Transform;
		_stateStack.Pop();
	}

	public void RotateTransformAt(double a, double cx, double cy) {
	}
	
	/// <summary>
	/// Pushes a snapshot built from this context and returns it for a later Restore.
	/// </summary>
	public IDrawContextState Save() {
		_stateStack.Push(new PptxDrawContextState(this));
		return _stateStack.Peek();
	}

	public void SetClip(GraphicsPath r) {
	}
	
	public void TranslateTransform(float x, float y) {
		// Translations add up on _transform until Restore replaces it.
		_transform.Translate(x, y);
	}
	
	public void TranslateTransform(int x, int y) {
		TranslateTransform((float) x, (float) y);
	}
	
	public void BeginStructure(object source, StructureType structureType, string title, string altText, string lang, string scope, string rowSpan, string colSpan, bool isAbsolutePosition, RectangleF bounds, IInheritedStyle style) {
		// Bounds are offset but not clipped.
		bounds = TransformBoundsF(bounds);
		var srcNode = source as XmlNode;
		switch (structureType) {
			case StructureType.Re:
				// Pushes an element with no shape, so DrawGlyphs writes nothing until a table
				// structure opens inside it.
				_structureStack.Push(new PptxStructElement(structureType, null, style));
				break;
			case StructureType.P:
				if (_structureStack.GetCurrentShape() is not ITable table) {
					break;
				}
				var textFrame = table[0, 0].TextFrame;
				// The new paragraph copies the formatting of the last one, and clearing its
				// portions leaves it without text; P pushes nothing on the structure stack.
				var paragraph = new Paragraph(textFrame.Paragraphs.Last() as Paragraph);
				paragraph.Portions.Clear();
				textFrame.Paragraphs.Add(paragraph);
				break;
			case StructureType.Video:
				IVideoFrame videoFrame = null;
				var url = new Url(XmlObjectTagWrapper.LookupMediaUrl(srcNode), UrlParseOptions.None, UriKind.RelativeOrAbsolute);
				// Online videos are embedded through their embed URL. The thumbnail is downloaded
				// at once, and a failed download only logs a warning.
				if (url != null && url.IsHttp) {
					var embedUrl = XmlObjectTagWrapper.GetEmbedUrl(url);
					var imgUrl = XmlObjectTagWrapper.GetYouTubeThumbnailUrl(XmlObjectTagWrapper.GetVideoId(url));
					videoFrame = _slide.Shapes.AddVideoFrame(bounds.X, bounds.Y, bounds.Width, bounds.Height, embedUrl != null ? embedUrl.ToString() : null);
					videoFrame.ApplySettings(srcNode);
					if (imgUrl != null && !imgUrl.IsEmpty) {
						try {
							using var webClient = new System.Net.WebClient();
							videoFrame.PictureFormat.Picture.Image = _presentation.Images.AddImage(webClient.DownloadData(imgUrl.ToString()));
						}
						catch {
							this.ExecContext.LogLine("Warning: Could not load thumbnail for online video `" + url.ToString() + "' into output.");
						}
					}
				}
				// For non-HTTP sources videoFrame stays null, and the element is still pushed.
				_structureStack.Push(new PptxStructElement(structureType, videoFrame, style));
				break;
			default:
				// A background color with alpha 0 counts as none, and an image whose Image is null
				// falls back to the color path.
				var hasImageBackground = style.Style.BackgroundImage != null;
				var hasColorBackground = !style.BackgroundColor.IsEmpty && style.BackgroundColor.A > 0;
				var boxStyle = (BoxStyle) style;
				var backgroundImage = (Image) null;
				if (hasImageBackground) {
					backgroundImage = new CustomImage(style.Style.BackgroundImage, false).Image;
					hasImageBackground = backgroundImage != null;
				}
				// A cell has one FillType, so when both backgrounds exist, an extra table added
				// first, and so lying beneath, carries the color and borders.
				if (hasColorBackground && hasImageBackground) {
					var innerCell = _slide.Shapes.AddEmptyTable(bounds)[0, 0];
					innerCell.SetBackgroundColor(style);
					innerCell.SetBorders(boxStyle.Border);
				}
				var outerTable = _slide.Shapes.AddEmptyTable(bounds);
				var cell = outerTable[0, 0];
				// Padding becomes cell margins so text sits inside the box.
				cell.MarginTop = boxStyle.Padding.Top;
				cell.MarginRight = boxStyle.Padding.Right;
				cell.MarginBottom = boxStyle.Padding.Bottom;
				cell.MarginLeft = boxStyle.Padding.Left;
				cell.TextAnchorType = style.Style.VerticalAlign.Keyword.ToTextAnchorType();
				if (hasImageBackground) {
					cell.FillFormat.FillType = FillType.Picture;
					cell.FillFormat.PictureFillFormat.Picture.Image = AddImage(backgroundImage);
					var pictureFillFormat = cell.FillFormat.PictureFillFormat;
					pictureFillFormat.PictureFillMode = style.Style.BackgroundRepeat.ToPictureFillMode();
					// Background position is set only for stretched images.
					if (pictureFillFormat.PictureFillMode == PictureFillMode.Stretch) {
						pictureFillFormat.SetBackgroundPosition(bounds.Size, backgroundImage, style);
					}
				} else {
					cell.SetBackgroundColor(style);
				}
				cell.SetBorders(boxStyle.Border);
				// Pushing the table makes it the target for DrawGlyphs and nested paragraphs until
				// EndStructure.
				_structureStack.Push(new PptxStructElement(structureType, outerTable, style));
				break;
		}
	}
	
	public void EndStructure() {
		// Pops the innermost element pushed by BeginStructure.
		_structureStack.Pop();
	}
	
	public void BeginContent() {
	}
	
	public void EndContent() {
	}
	
	/// <summary>
	/// Example: clip (0, 0, 100, 100), bounds (50, 50, 100, 100) and offset (10, 0) give (60, 50,
	/// 50, 50); offsets are truncated to integers.
	/// </summary>
	private Rectangle TransformBounds(Rectangle bounds) {
		if (_clip != null) {
			bounds.Intersect(GraphicsHelper.ToRectangle(_clip.Value));
		}
		return new Rectangle((int) (_transform.OffsetX + (float) bounds.X), (int) (_transform.OffsetY + (float) bounds.Y), bounds.Width, bounds.Height);
	}
	
	/// <summary>
	/// Adds the offset only; the clip is not applied here.
	/// </summary>
	private RectangleF TransformBoundsF(RectangleF bounds) {
		return new RectangleF(_transform.OffsetX + bounds.X, _transform.OffsetY + bounds.Y, bounds.Width, bounds.Height);
	}
}
