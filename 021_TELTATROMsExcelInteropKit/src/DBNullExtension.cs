/*
 * Extension methods on DBNull that return Color.Transparent from both the ABGR and theme color
 * conversions.
 */
using System.Drawing;

namespace TELTATRO.MsExcelInteropKit
{
    public static class DBNullExtension
    {
        public static Color ToABGRColor(this System.DBNull dbn)
        {
            return Color.Transparent;
        }

        public static Color ToThemeColor(this System.DBNull dbn)
        {
            return Color.Transparent;
        }
    }
}
