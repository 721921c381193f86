using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using System;
using System.Windows.Forms;

namespace TELTATRO.XmlFormatUserInterfaceKit
{
	/// <summary>
	/// A custom editing control of the gridview. Inherits the DataGridViewDropdownComboBox class.
	/// </summary>
	/// <overrides><see cref="DataGridViewDropdownComboBox" /></overrides>
	public class VariablesDialogDropdownComboBox : DataGridViewDropdownComboBox
	{
		#region Properties

		private string PrevText { get; set; }

		private DataGridViewCell PrevTextCell { get; set; }

		#endregion

		/// <summary>
		/// When the combo box items selection changes, sets the variable type and comment of the combo cell.
		/// </summary>
		/// <overrides><see cref="DataGridViewDropdownComboBox" /></overrides>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// The date/time type is stored on the dialog before the comment and type are set from
			// the same item.
			VariableType variableType = ((CustomVariablesDataGridView)EditingControlDataGridView).VariablesDialog.GetDefinitionDateTimeType(Items[SelectedIndex]);
			((CustomVariablesDataGridView)EditingControlDataGridView).VariablesDialog.DropDownComboCellVariableType = variableType;
			((CustomVariablesDataGridView)EditingControlDataGridView).VariablesDialog.SetDropDownComboCellCommentAndType(Items[SelectedIndex]);

			base.OnSelectedIndexChanged(e);
		}

		/// <summary>
		/// On text change, if the text is a type of date and time, show a dialog which asks the user to pick what format of date and time he wants to use
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			// Marks the cell dirty on every keystroke, so typed text is committed like a selected
			// item.
			EditingControlValueChanged = true;
			EditingControlDataGridView.NotifyCurrentCellDirty(true);

			if (((VariableType)EditingControlDataGridView.CurrentRow.Cells["VariableType"].Value) != VariableType.None)
			{
				// The control is reused across cells, so the kept value belongs to one cell only.
				if (PrevTextCell != EditingControlDataGridView.CurrentCell)
				{
					PrevText = null;
					PrevTextCell = EditingControlDataGridView.CurrentCell;
				}

				// Runs only when the text differs both from the last accepted format and from the
				// stored cell value, so setting Text below does not reopen the dialog.
				if (PrevText != Text && EditingControlDataGridView.CurrentCell.Value != null && (EditingControlDataGridView.CurrentCell.Value.ToString() != Text))
				{
					// True means the text matches no list item, despite the name; only free text
					// opens the format dialog.
					bool hasFound = true;
					foreach (var item in Items)
					{
						if (item.ToString() == Text)
						{
							hasFound = false;
						}
					}

					if (hasFound)
					{
						if (PrevText == null)
						{
							// Keeps the first value from before editing so a cancel can put it
							// back.
							PrevText = EditingControlDataGridView.CurrentCell.Value.ToString();
						}

						// Date and time, show dialog
						using (var d = new EditFormatVariableDialog(EditingControlDataGridView.CurrentRow.Cells["Variable"].Value.ToString(), Text, EditingControlDataGridView, EditingControlDataGridView.CurrentRow.Cells["VariableType"].Value.ToString(), null))
						{
							Control owner = this;
							d.Run(owner);

							if (d.DialogOK)
							{
								// PrevText is set before Text, so the change event raised by Text
								// is skipped by the check above.
								PrevText = d.VariableFormatValue;
								Text = d.VariableFormatValue;

								((CustomVariablesDataGridView)EditingControlDataGridView).VariablesDialog.DateTimeVariableUpdated(EditingControlDataGridView.CurrentRow.Index, d.VariableFormatValue, d.VariableTypeValue);
							}
							else
							{
								Text = PrevText;
							}

							EditingControlDataGridView.CurrentRow.Cells["Variable"].Selected = true;
						}
					}
				}			
			}
		}
	}
}
