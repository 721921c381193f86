using System;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// The values of the CSS display property ('-' spelled '_'), and what a box is displayed as.
    /// </summary>
    public enum CssDisplayType
    {
        inline,
        block,
        list_item,
        inline_block,
        table,
        table_row,
        table_cell,
        math,
        none
    }

    public static class CssDisplayTypes
    {
        /// <summary>
        /// The display type a display value names; the default for none or an unknown one.
        /// </summary>
        public static CssDisplayType Parse(string value, CssDisplayType defaultType)
        {
            return Enum.TryParse((value ?? string.Empty).Trim().Replace('-', '_'), true, out CssDisplayType type) ? type : defaultType;
        }
    }
}
