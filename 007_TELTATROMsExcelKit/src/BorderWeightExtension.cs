/*
 * Maps a border weight to a CSS border width: Thick gives 4px, Medium 3px and Thin 2px.
 */
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.MsExcelKit
{
    public static class BorderWeightExtension
    {
        /// <summary>
        /// Converts a border weight to a string for a css property definition
        /// </summary>
        public static string ToTableStyleWidthString(this MsExcelBorderWeight weight)
        {
            string ret = "1px";
            switch (weight)
            {
                case MsExcelBorderWeight.Thick:
                    ret = "4px";
                    break;
                case MsExcelBorderWeight.Medium:
                    ret = "3px";
                    break;
                case MsExcelBorderWeight.Thin:
                    ret = "2px";
                    break;
                // Every other weight, including any value outside the listed members, gets the
                // thinnest width, 1px, the same as the initial value of ret.
                default:
                    ret = "1px";
                    break;
            }
            return ret;
        }
    }
}
