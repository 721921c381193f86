/*
 * Maps a CSS border style to an Aspose line dash style.
 */
using Aspose.Slides;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit;

public static class CssBorderStyleExtensions {
		
	public static LineDashStyle ToLineDashStyle(this CssBorderStyle borderStyle) {
		switch (borderStyle) {
			case CssBorderStyle.Dashed:
				return LineDashStyle.Dash;
			case CssBorderStyle.Dotted:
				return LineDashStyle.Dot;
			case CssBorderStyle.Double:
			case CssBorderStyle.Groove:
			case CssBorderStyle.Inset:
			case CssBorderStyle.Outset:
			case CssBorderStyle.Ridge:
			case CssBorderStyle.Solid:
				// Double and the 3D styles have no dash counterpart here and are drawn as plain
				// solid lines; unlisted styles give NotDefined.
				return LineDashStyle.Solid;
			default:
				return LineDashStyle.NotDefined;
		}
	}
}
