/*
 * Picks the line color for a CSS border from its declared color and style.
 */
using System.Drawing;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit;

public static class CssColorExtensions {
		
	public static Color ToBorderColor(this CssColor borderColor, CssBorderStyle borderStyle) {
		// With no color given, 3D styles default to gray and Solid or Double to black; other
		// styles fall through to the cast.
		if (borderColor.IsEmpty || borderColor.IsNull) {
			switch (borderStyle) {
				case CssBorderStyle.Groove:
				case CssBorderStyle.Ridge:
				case CssBorderStyle.Inset:
				case CssBorderStyle.Outset:
					return Color.Gray;
				case CssBorderStyle.Solid:
				case CssBorderStyle.Double:
					return Color.Black;
			}
		}
		return (Color) borderColor;
	}
}
