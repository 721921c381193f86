namespace TELTATRO.MsExcelKit
{
    /// <summary>
    /// Member order fixes the underlying values: 0, 1 and 2.
    /// </summary>
    public enum CellDirection
    {
        /// <summary>
        /// Top to bottom then left to right
        /// </summary>
        TopDownLeftToRight,
        /// <summary>
        /// Left to right then top to bottom
        /// </summary>
        LeftToRightTopDown,
        ColumnChoice,
    }
}
