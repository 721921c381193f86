using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A dialog grid that builds its own columns.
    /// </summary>
    public class CustomDataGridView : DataGridViewEx
    {
        public DataGridViewTextBoxColumn AddStandardTextColumn(string name, string header, bool readOnly = true, int width = 0)
        {
            var column = DataGridViewHelper.CreateStandardTextBoxColumn(name, header, readOnly);
            if (width > 0)
                column.Width = DpiScaleHelper.GetScaledIntX(width);
            Columns.Add(column);
            return column;
        }

        public DataGridViewImageColumn AddStandardImageColumn(string name, string header, bool readOnly, int width)
        {
            var column = new DataGridViewImageColumn { Name = name, HeaderText = header, ReadOnly = readOnly, Width = DpiScaleHelper.GetScaledIntX(width), AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
            column.DefaultCellStyle.NullValue = null;
            Columns.Add(column);
            return column;
        }

        /// <summary>
        /// An empty last column that takes the width the others leave.
        /// </summary>
        public DataGridViewTextBoxColumn AddFillerColumn()
        {
            var column = AddStandardTextColumn("Filler", string.Empty);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return column;
        }
    }

    /// <summary>
    /// The columns and cell styles of the dialogs' grids.
    /// </summary>
    public static class DataGridViewHelper
    {
        public static DataGridViewTextBoxColumn CreateStandardTextBoxColumn(string name, string header, bool readOnly)
        {
            return new DataGridViewTextBoxColumn { Name = name, HeaderText = header, ReadOnly = readOnly, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells, SortMode = DataGridViewColumnSortMode.Automatic };
        }

        /// <summary>
        /// The style of cells that hold information the user may change (blue text).
        /// </summary>
        public static DataGridViewCellStyle CreateInfoTextCellStyle()
        {
            return new DataGridViewCellStyle { ForeColor = Color.MediumBlue };
        }
    }
}
