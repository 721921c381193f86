/*
 * Maps a System.Drawing pen dash style to an Aspose line dash style.
 */
using Aspose.Slides;
using System.Drawing.Drawing2D;

namespace TELTATRO.PptxKit;

public static class DashStyleExtensions {
		
	public static LineDashStyle ToLineDashStyle(this DashStyle borderStyle) {
		switch (borderStyle) {
			case DashStyle.Dash:
				return LineDashStyle.Dash;
			case DashStyle.Dot:
				return LineDashStyle.Dot;
			case DashStyle.DashDot:
				return LineDashStyle.DashDot;
			case DashStyle.DashDotDot:
				// DashDotDot uses the system variant, Custom patterns are drawn solid, and any
				// other value gives NotDefined.
				return LineDashStyle.SystemDashDotDot;
			case DashStyle.Solid:
			case DashStyle.Custom:
				return LineDashStyle.Solid;
			default:
				return LineDashStyle.NotDefined;
		}
	}
}
