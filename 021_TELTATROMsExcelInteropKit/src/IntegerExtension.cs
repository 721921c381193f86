/*
 * Maps a one-based index to a fixed Color from a twelve-entry table.
 */
using System.Drawing;

namespace TELTATRO.MsExcelInteropKit
{
    internal static class IntegerExtension
    {
        /// <summary>
        /// Twelve colors in index order, where entry 1 is White and entry 12 is Purple.
        /// </summary>
        private static Color[] COLOR_TABLE = {
            System.Drawing.Color.White,
            System.Drawing.Color.Black,
            System.Drawing.Color.Gray,
            System.Drawing.Color.DarkBlue,
            System.Drawing.Color.LightBlue,
            System.Drawing.Color.Maroon,
            System.Drawing.Color.Olive,
            System.Drawing.Color.MediumPurple,
            System.Drawing.Color.Teal,
            System.Drawing.Color.Orange,
            System.Drawing.Color.Navy,
            System.Drawing.Color.Purple
        };

        public static Color ToThemeColor(this int idx)
        {
            // Subtracts one because indexes start at 1, so idx 3 returns COLOR_TABLE[2], Gray, and
            // values outside 1 to 12 throw IndexOutOfRangeException.
            return COLOR_TABLE[idx - 1];
        }
    }
}
