/*
 * Reads an Excel table style into an MsExcelTableStyleData by walking a fixed map of thirteen
 * interop element kinds to the kit's own item types and reading each element with
 * CreateTableStyleItemData. The style is added to the handle's References before any of its
 * elements are read.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.MsExcelInteropKit
{
    public partial class MsExcelInteropWrapper
    {
        /// <summary>
        /// Only the element kinds listed here are read, so a kind left out of the map is absent
        /// from the result. Each key maps to a distinct item type, so no result slot is written
        /// twice.
        /// </summary>
        private static readonly Dictionary<XlTableStyleElementType, MsExcelTableStyleItemType> ElementTypes = new Dictionary<XlTableStyleElementType, MsExcelTableStyleItemType>
        {
            { XlTableStyleElementType.xlWholeTable, MsExcelTableStyleItemType.WholeTable },
            { XlTableStyleElementType.xlHeaderRow, MsExcelTableStyleItemType.HeaderRow },
            { XlTableStyleElementType.xlTotalRow, MsExcelTableStyleItemType.TotalRow },
            { XlTableStyleElementType.xlFirstColumn, MsExcelTableStyleItemType.FirstColumn },
            { XlTableStyleElementType.xlLastColumn, MsExcelTableStyleItemType.LastColumn },
            { XlTableStyleElementType.xlRowStripe1, MsExcelTableStyleItemType.FirstRowStripe },
            { XlTableStyleElementType.xlRowStripe2, MsExcelTableStyleItemType.SecondRowStripe },
            { XlTableStyleElementType.xlColumnStripe1, MsExcelTableStyleItemType.FirstColumnStripe },
            { XlTableStyleElementType.xlColumnStripe2, MsExcelTableStyleItemType.SecondColumnStripe },
            { XlTableStyleElementType.xlFirstHeaderCell, MsExcelTableStyleItemType.FirstHeaderCell },
            { XlTableStyleElementType.xlLastHeaderCell, MsExcelTableStyleItemType.LastHeaderCell },
            { XlTableStyleElementType.xlFirstTotalCell, MsExcelTableStyleItemType.FirstTotalCell },
            { XlTableStyleElementType.xlLastTotalCell, MsExcelTableStyleItemType.LastTotalCell }
        };

        /// <summary>
        /// The parts of a table style, each read with CreateTableStyleItemData.
        /// </summary>
        public static MsExcelTableStyleData CreateTableStyleData(TableStyle ts, MsExcelApplicationHandle mah)
        {
            mah.References.Add(ts);
            var result = new MsExcelTableStyleData();
            foreach (var elementType in ElementTypes)
            {
                // TableStyleElements is indexed by the interop key, for example xlRowStripe1; the
                // item read from it is then tagged with the kit's type, FirstRowStripe, and stored
                // in the result under that same type.
                var item = CreateTableStyleItemData(ts.TableStyleElements[elementType.Key], mah);
                item.Type = elementType.Value;
                result[elementType.Value] = item;
            }
            return result;
        }
    }
}
