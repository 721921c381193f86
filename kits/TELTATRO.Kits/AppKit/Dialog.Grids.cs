using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// True while the dialog is only shown as a layout preview (in a designer): it then has no
        /// data to show.
        /// </summary>
        public bool PreviewMode { get; set; }

        /// <summary>
        /// Adds a row with the cell values to the grid.
        /// </summary>
        public DataGridViewRow AddRow(DataGridView grid, params object[] values)
        {
            InSetControl++;
            try
            {
                int index = grid.Rows.Add(values);
                return grid.Rows[index];
            }
            finally
            {
                InSetControl--;
            }
        }

        /// <summary>
        /// The value a grid's row stands for: the cell of the grid's "valueColumn" (a control
        /// property), the value of the item AddList made it for, or its first cell.
        /// </summary>
        public object GetGridValue(DataGridView grid, DataGridViewRow row)
        {
            if (GetControlProperty(grid, "valueColumn") is string column)
                return row.Cells[column].Value;
            if (row.Tag is DialogItem item)
                return item.Value;
            return row.Cells.Count > 0 ? row.Cells[0].Value : null;
        }

        /// <summary>
        /// Adds an item whose value is its text.
        /// </summary>
        public void AddList(Control control, string value)
        {
            AddList(control, value, value);
        }

        private System.Collections.Generic.IEnumerable<string> GetGridValues(DataGridView grid)
        {
            foreach (DataGridViewRow row in grid.Rows)
                yield return System.Convert.ToString(GetGridValue(grid, row));
        }

        private void AddGridRow(DataGridView grid, object value, string text)
        {
            AddRow(grid, text).Tag = new DialogItem(value, text);
        }

        private void ClearGrid(DataGridView grid)
        {
            InSetControl++;
            try
            {
                grid.Rows.Clear();
            }
            finally
            {
                InSetControl--;
            }
        }

        /// <summary>
        /// Selects the row whose value is the given one (none when there is no such row).
        /// </summary>
        private void SelectGridValue(DataGridView grid, object value)
        {
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (System.Convert.ToString(GetGridValue(grid, row)) == System.Convert.ToString(value))
                {
                    grid.CurrentCell = row.Cells[0];
                    row.Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// A grid's double-click handler that accepts the dialog with the clicked row selected.
        /// </summary>
        protected void AcceptOnDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                Accept();
        }
    }
}
