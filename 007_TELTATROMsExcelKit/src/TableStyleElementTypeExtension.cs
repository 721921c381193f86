/*
 * Translates table style element kinds between Aspose.Cells' TableStyleElementType and the kit's
 * MsExcelTableStyleItemType, one direction per extension class, through explicit switches. Each
 * case pairs members with the same name, so the result does not depend on the numeric values
 * behind either enum. A value without a case in a switch comes back as WholeTable instead of
 * raising an error.
 */
using TELTATRO.CommonInterfacesKit;
using Aspose.Cells.Tables;

namespace TELTATRO.MsExcelKit
{
    /// <summary>
    /// Written as an extension on the Aspose enum, so callers convert with
    /// element.ToExcelTableStyleItemType().
    /// </summary>
    public static class TableStyleElementTypeExtension
    {
        /// <summary>
        /// Converts Aspose's TableStyleElementType to MsExcelTableStyleItemType
        /// </summary>
        /// <param name="tset">Internal Aspose.Cells.Tables.TableStyleElementType</param>
        /// <returns>The matching MsExcelTableStyleItemType</returns>
        public static MsExcelTableStyleItemType ToExcelTableStyleItemType(this TableStyleElementType tset)
        {
            // Each case returns at once, so the order of the cases carries no meaning. A member
            // added to either enum needs a matching case here, or it falls through to the default.
            switch (tset)
            {
                // WholeTable is listed even though the default returns the same value, which keeps
                // the pairing by name explicit.
                case TableStyleElementType.WholeTable: return MsExcelTableStyleItemType.WholeTable;
                case TableStyleElementType.HeaderRow: return MsExcelTableStyleItemType.HeaderRow;
                case TableStyleElementType.TotalRow: return MsExcelTableStyleItemType.TotalRow;
                case TableStyleElementType.FirstColumn: return MsExcelTableStyleItemType.FirstColumn;
                case TableStyleElementType.LastColumn: return MsExcelTableStyleItemType.LastColumn;
                // The stripe, subtotal and subheading members come in numbered pairs or triples;
                // each maps to the member with the same ordinal word, so First stays First and
                // Second stays Second.
                case TableStyleElementType.FirstRowStripe: return MsExcelTableStyleItemType.FirstRowStripe;
                case TableStyleElementType.SecondRowStripe: return MsExcelTableStyleItemType.SecondRowStripe;
                case TableStyleElementType.FirstColumnStripe: return MsExcelTableStyleItemType.FirstColumnStripe;
                case TableStyleElementType.SecondColumnStripe: return MsExcelTableStyleItemType.SecondColumnStripe;
                case TableStyleElementType.FirstHeaderCell: return MsExcelTableStyleItemType.FirstHeaderCell;
                case TableStyleElementType.LastHeaderCell: return MsExcelTableStyleItemType.LastHeaderCell;
                case TableStyleElementType.FirstTotalCell: return MsExcelTableStyleItemType.FirstTotalCell;
                case TableStyleElementType.LastTotalCell: return MsExcelTableStyleItemType.LastTotalCell;
                case TableStyleElementType.FirstSubtotalColumn: return MsExcelTableStyleItemType.FirstSubtotalColumn;
                case TableStyleElementType.SecondSubtotalColumn: return MsExcelTableStyleItemType.SecondSubtotalColumn;
                case TableStyleElementType.ThirdSubtotalColumn: return MsExcelTableStyleItemType.ThirdSubtotalColumn;
                case TableStyleElementType.FirstSubtotalRow: return MsExcelTableStyleItemType.FirstSubtotalRow;
                case TableStyleElementType.SecondSubtotalRow: return MsExcelTableStyleItemType.SecondSubtotalRow;
                case TableStyleElementType.ThirdSubtotalRow: return MsExcelTableStyleItemType.ThirdSubtotalRow;
                case TableStyleElementType.BlankRow: return MsExcelTableStyleItemType.BlankRow;
                case TableStyleElementType.FirstColumnSubheading: return MsExcelTableStyleItemType.FirstColumnSubheading;
                case TableStyleElementType.SecondColumnSubheading: return MsExcelTableStyleItemType.SecondColumnSubheading;
                case TableStyleElementType.ThirdColumnSubheading: return MsExcelTableStyleItemType.ThirdColumnSubheading;
                case TableStyleElementType.FirstRowSubheading: return MsExcelTableStyleItemType.FirstRowSubheading;
                case TableStyleElementType.SecondRowSubheading: return MsExcelTableStyleItemType.SecondRowSubheading;
                case TableStyleElementType.ThirdRowSubheading: return MsExcelTableStyleItemType.ThirdRowSubheading;
                // The page field and grand total members map one to one by name, like every case
                // above.
                case TableStyleElementType.PageFieldLabels: return MsExcelTableStyleItemType.PageFieldLabels;
                case TableStyleElementType.PageFieldValues: return MsExcelTableStyleItemType.PageFieldValues;
                case TableStyleElementType.GrandTotalRow: return MsExcelTableStyleItemType.GrandTotalRow;
                case TableStyleElementType.GrandTotalColumn: return MsExcelTableStyleItemType.GrandTotalColumn;
                // An unrecognised Aspose element is treated as whole-table styling rather than
                // throwing, so callers always receive a valid item type.
                default: return MsExcelTableStyleItemType.WholeTable;
            }
        }
    }
    /// <summary>
    /// Reverse conversion, kept in its own static class so that each enum gets its own extension
    /// method.
    /// </summary>
    public static class TableStyleItemTypeExtension
    {
        /// <summary>
        /// Converts MsExcelTableStyleItemType to Aspose's TableStyleElementType
        /// </summary>
        /// <param name="tsit">The MsExcelTableStyleItemType to convert</param>
        /// <returns>Aspose.Cells.Tables.TableStyleElementType</returns>
        public static TableStyleElementType ToAsposeTableStyleElementType(this MsExcelTableStyleItemType tsit)
        {
            // Each case returns directly, as in the forward switch, but the cases follow a
            // different order. Any MsExcelTableStyleItemType without a case here returns
            // WholeTable.
            switch (tsit)
            {
                case MsExcelTableStyleItemType.WholeTable: return TableStyleElementType.WholeTable;
                case MsExcelTableStyleItemType.HeaderRow: return TableStyleElementType.HeaderRow;
                // The grand total members appear near the top of this switch, but each still maps
                // to the Aspose member of the same name.
                case MsExcelTableStyleItemType.GrandTotalRow: return TableStyleElementType.GrandTotalRow;
                case MsExcelTableStyleItemType.FirstColumn: return TableStyleElementType.FirstColumn;
                case MsExcelTableStyleItemType.GrandTotalColumn: return TableStyleElementType.GrandTotalColumn;
                case MsExcelTableStyleItemType.FirstRowStripe: return TableStyleElementType.FirstRowStripe;
                case MsExcelTableStyleItemType.SecondRowStripe: return TableStyleElementType.SecondRowStripe;
                case MsExcelTableStyleItemType.FirstColumnStripe: return TableStyleElementType.FirstColumnStripe;
                case MsExcelTableStyleItemType.SecondColumnStripe: return TableStyleElementType.SecondColumnStripe;
                // The header and total cell members map by name, just as in the forward switch.
                case MsExcelTableStyleItemType.FirstHeaderCell: return TableStyleElementType.FirstHeaderCell;
                case MsExcelTableStyleItemType.LastHeaderCell: return TableStyleElementType.LastHeaderCell;
                case MsExcelTableStyleItemType.FirstTotalCell: return TableStyleElementType.FirstTotalCell;
                case MsExcelTableStyleItemType.LastTotalCell: return TableStyleElementType.LastTotalCell;
                case MsExcelTableStyleItemType.FirstSubtotalColumn: return TableStyleElementType.FirstSubtotalColumn;
                case MsExcelTableStyleItemType.SecondSubtotalColumn: return TableStyleElementType.SecondSubtotalColumn;
                case MsExcelTableStyleItemType.ThirdSubtotalColumn: return TableStyleElementType.ThirdSubtotalColumn;
                case MsExcelTableStyleItemType.FirstSubtotalRow: return TableStyleElementType.FirstSubtotalRow;
                case MsExcelTableStyleItemType.SecondSubtotalRow: return TableStyleElementType.SecondSubtotalRow;
                case MsExcelTableStyleItemType.ThirdSubtotalRow: return TableStyleElementType.ThirdSubtotalRow;
                // BlankRow and the subheading members map one to one by name, with the ordinal
                // word preserved.
                case MsExcelTableStyleItemType.BlankRow: return TableStyleElementType.BlankRow;
                case MsExcelTableStyleItemType.FirstColumnSubheading: return TableStyleElementType.FirstColumnSubheading;
                case MsExcelTableStyleItemType.SecondColumnSubheading: return TableStyleElementType.SecondColumnSubheading;
                case MsExcelTableStyleItemType.ThirdColumnSubheading: return TableStyleElementType.ThirdColumnSubheading;
                case MsExcelTableStyleItemType.FirstRowSubheading: return TableStyleElementType.FirstRowSubheading;
                case MsExcelTableStyleItemType.SecondRowSubheading: return TableStyleElementType.SecondRowSubheading;
                case MsExcelTableStyleItemType.ThirdRowSubheading: return TableStyleElementType.ThirdRowSubheading;
                case MsExcelTableStyleItemType.PageFieldLabels: return TableStyleElementType.PageFieldLabels;
                case MsExcelTableStyleItemType.PageFieldValues: return TableStyleElementType.PageFieldValues;
                // An unlisted or unknown item type becomes TableStyleElementType.WholeTable
                // instead of throwing, so callers always receive a value Aspose accepts.
                default: return TableStyleElementType.WholeTable;
            }
        }
    }
}
