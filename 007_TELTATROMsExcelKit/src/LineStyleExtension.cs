/*
 * Maps an Excel line style to a CSS border-style keyword for table style output.
 */
using TELTATRO.CommonInterfacesKit;
namespace TELTATRO.MsExcelKit
{
    public static class LineStyleExtension
    {
        /// <summary>
        /// Converts a line style to a string for a css property definition
        /// </summary>
        public static string ToTableLineStyleString(this MsExcelLineStyle style)
        {
            string ret = "none";
            switch (style)
            {
                case MsExcelLineStyle.Double:
                    ret = "double";
                    break;
                // CSS has no dash-dot pattern, so all four dashed variants collapse to "dashed".
                case MsExcelLineStyle.Dash:
                case MsExcelLineStyle.DashDot:
                case MsExcelLineStyle.DashDotDot:
                case MsExcelLineStyle.SlantDashDot:
                    ret = "dashed";
                    break;
                case MsExcelLineStyle.Dot:
                    ret = "dotted";
                    break;
                case MsExcelLineStyle.Continuous:
                    ret = "solid";
                    break;
                // Any style not listed, including values outside the enum, yields "none", so no
                // border is drawn.
                default:
                    ret = "none";
                    break;
            }
            return ret;
        }
    }
}
