/*
 * Maps a CSS text-align value to an Aspose paragraph alignment, giving NotDefined for anything but
 * center, justify, left or right.
 */
using Aspose.Slides;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit;

public static class CssTextAlignExtensions {
		
	public static TextAlignment ToTextAlignment(this CssTextAlign cssTextAlign) {
		switch (cssTextAlign) {
			case CssTextAlign.Center:
				return TextAlignment.Center;
			case CssTextAlign.Justify:
				return TextAlignment.Justify;
			case CssTextAlign.Left:
				return TextAlignment.Left;
			case CssTextAlign.Right:
				return TextAlignment.Right;
			default:
				return TextAlignment.NotDefined;
		}
	}
}
