/*
 * Maps Aspose.Cells border and background kinds onto the kit's MsExcelLineStyle and
 * MsExcelPatternType, with one switch per extension method and a catch-all default in each.
 */
using Aspose.Cells;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.MsExcelKit
{
    /// <summary>
    /// Converts Aspose.Cells' line and fill kinds to the kit's (Excel's) own.
    /// </summary>
    public static class AsposeEnumExtension
    {
        public static MsExcelLineStyle ToMsExcelLineStyle(this CellBorderType type)
        {
            switch (type)
            {
                case CellBorderType.None: return MsExcelLineStyle.None;
                case CellBorderType.Double: return MsExcelLineStyle.Double;
                // Hair borders share Dot with Dotted, and each medium dashed kind folds into its
                // thin counterpart's style, so line weight is lost here.
                case CellBorderType.Dotted:
                case CellBorderType.Hair: return MsExcelLineStyle.Dot;
                case CellBorderType.Dashed:
                case CellBorderType.MediumDashed: return MsExcelLineStyle.Dash;
                case CellBorderType.DashDot:
                case CellBorderType.MediumDashDot: return MsExcelLineStyle.DashDot;
                case CellBorderType.DashDotDot:
                case CellBorderType.MediumDashDotDot: return MsExcelLineStyle.DashDotDot;
                case CellBorderType.SlantedDashDot: return MsExcelLineStyle.SlantDashDot;
                // Every other border kind, Thin, Medium and Thick among them, becomes Continuous.
                default: return MsExcelLineStyle.Continuous;
            }
        }

        public static MsExcelPatternType ToMsExcelPatternType(this BackgroundType type)
        {
            switch (type)
            {
                case BackgroundType.None: return MsExcelPatternType.None;
                case BackgroundType.Gray50: return MsExcelPatternType.Gray50;
                case BackgroundType.Gray75: return MsExcelPatternType.Gray75;
                case BackgroundType.Gray25: return MsExcelPatternType.Gray25;
                // Only None and the three gray shades keep their own type; every other fill,
                // patterned or not, becomes Solid.
                default: return MsExcelPatternType.Solid;
            }
        }
    }
}
