/*
 * Converts a double holding a packed color number into a Color.
 */
using System.Drawing;

namespace TELTATRO.MsExcelInteropKit
{
    public static class DoubleExtension
    {
        public static Color ToABGRColor(this double clr, int pattern = -1)
        {
            int t = (int) clr;

            // A pattern of -1 gives transparent; otherwise the low byte is red, then green, then
            // blue, so 255 gives opaque red.
            if (pattern != -1)
                return Color.FromArgb(0xFF, t & 0xFF, (t >> 8) & 0xFF,
                    (t >> 16) & 0xFF);
            else
                return Color.Transparent;
        }
    }
}
