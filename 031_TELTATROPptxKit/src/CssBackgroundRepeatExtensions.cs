/*
 * Maps a CSS background-repeat value to an Aspose picture fill mode: Stretch stretches, while
 * Repeat and every other value tile.
 */
using Aspose.Slides;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit;

public static class CssBackgroundRepeatExtensions {
		
	public static PictureFillMode ToPictureFillMode(this CssBackgroundRepeat fillMode) {
		switch (fillMode) {
			case CssBackgroundRepeat.Repeat:
				return PictureFillMode.Tile;
			case CssBackgroundRepeat.Stretch:
				return PictureFillMode.Stretch;
			default:
				return PictureFillMode.Tile;
		}
	}
}
