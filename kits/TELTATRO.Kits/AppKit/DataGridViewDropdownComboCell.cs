/*
 * Lets a grid column's cells be edited in an editable drop-down list. The cell names the combo as
 * its EditType, so the grid creates that combo when editing starts. The combo serves as the grid's
 * editing control, using its Text as the formatted value. A typed value and a picked item both go
 * back to the cell as a string.
 */
using System;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A grid cell whose value is edited in an editable drop-down list.
    /// </summary>
    public class DataGridViewDropdownComboCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(DataGridViewDropdownComboBox);
    }

    /// <summary>
    /// The editable drop-down list a DataGridViewDropdownComboCell is edited in.
    /// </summary>
    public class DataGridViewDropdownComboBox : ComboBox, IDataGridViewEditingControl
    {
        public DataGridViewDropdownComboBox()
        {
            // DropDown style allows free typing as well as picking an item.
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        public DataGridView EditingControlDataGridView { get; set; }
        /// <summary>
        /// Convert.ToString turns a null value into an empty string.
        /// </summary>
        public object EditingControlFormattedValue { get { return Text; } set { Text = Convert.ToString(value); } }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // The combo keeps Up and Down, so the arrows step through the list instead of moving
            // to another row. It keeps other keys only when the grid does not want them.
            return (keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down || !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Only picking an item flags a change here. Marking the cell dirty lets the grid
            // commit the value when editing ends.
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }
}
