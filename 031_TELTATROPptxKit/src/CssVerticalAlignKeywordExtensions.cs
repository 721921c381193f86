/*
 * Converts CSS vertical-align keywords into Aspose text settings: a character escapement for sub
 * and super, and an anchor for table cells.
 */
using Aspose.Slides;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit;

public static class CssVerticalAlignKeywordExtensions {

	public static float ToEscapement(this CssVerticalAlignKeyword verticalAlign) {
		switch (verticalAlign) {
			case CssVerticalAlignKeyword.Sub:
				// Escapement is a percentage of the font height, so sub and super move text 30
				// percent down or up; other keywords give 0.
				return -30.0f;
			case CssVerticalAlignKeyword.Super:
				return +30.0f;
			default:
				return 0.0f;
		}
	}
	
	public static TextAnchorType ToTextAnchorType(this CssVerticalAlignKeyword cssVerticalAlignKeyword) {
		switch (cssVerticalAlignKeyword) {
			case CssVerticalAlignKeyword.Top:
			case CssVerticalAlignKeyword.TextTop:
				return TextAnchorType.Top;
			case CssVerticalAlignKeyword.Bottom:
			case CssVerticalAlignKeyword.TextBottom:
				return TextAnchorType.Bottom;
			case CssVerticalAlignKeyword.Middle:
				return TextAnchorType.Center;
			// Unlisted keywords anchor at the top, as Top does.
			default:
				return TextAnchorType.Top;
		}
	}
}
