/*
 * Reads the color of a solid brush; any other brush yields an empty default Color.
 */
using System.Drawing;

namespace TELTATRO.PptxKit;

public static class BrushExtensions {
		
	public static Color ToColor(this Brush brush) {
		var color = new Color();
		if (brush is SolidBrush solidBrush) {
			color = solidBrush.Color;
		}
		return color;
	}
}
