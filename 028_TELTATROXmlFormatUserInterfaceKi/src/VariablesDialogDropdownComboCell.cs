using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlFormatUserInterfaceKit
{
	/// <summary>
	/// Datagridview cell used with its own custom data editing control, called VariablesDialogDropdownComboBox
	/// as the cell's edit type.
	/// </summary>
	/// <overrides><see cref="DataGridViewDropdownComboCell" /></overrides>
	/// <references><see cref="VariablesDialogDropdownComboBox" /></references>
	public class VariablesDialogDropdownComboCell : DataGridViewDropdownComboCell
	{
		/// <summary>
		/// Makes the grid host a VariablesDialogDropdownComboBox when this cell enters edit mode.
		/// </summary>
		public override Type EditType
		{
			get
			{
				return typeof(VariablesDialogDropdownComboBox);
			}
		}

		public List<VariableDefinition> Definitions { get; set; }

		#region Constructor

		public VariablesDialogDropdownComboCell()
		{
		}

		#endregion

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// The base call may change the style's back color; it is restored from this copy at
			// the end.
			Color backColor = dataGridViewCellStyle.BackColor;

			DataGridViewDropdownComboBox dropdownComboBox = DataGridView.EditingControl as DataGridViewDropdownComboBox;

			if (dropdownComboBox != null)
			{
				// The item list is rebuilt from Definitions on every edit, so the data source is
				// detached before the items are cleared.
				dropdownComboBox.DataSource = null;
				dropdownComboBox.Items.Clear();

				// add the items to the combo box
				foreach (VariableDefinition vd in Definitions)
				{
					dropdownComboBox.Items.Add(vd.Definition);
				}

				// If the current cell's value is nothing, clear the text
				if (DataGridView.Rows[rowIndex].Cells["Value"].Value == null)
				{
					// A null value shows as an empty box rather than text left over from an
					// earlier row.
					dropdownComboBox.Text = "";
				}
				else
				{
					dropdownComboBox.Text = DataGridView.Rows[rowIndex].Cells["Value"].Value.ToString();
				}

				dropdownComboBox.FlatStyle = FlatStyle.Flat;
			}

			dataGridViewCellStyle.BackColor = backColor;
		}

		/// <summary>
		/// Updates the value of the column on leaving, and will get the corresponding comment of the given text.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="throughMouseClick"></param>
		/// <overrides><see cref="DataGridViewDropdownComboCell" /></overrides>
		protected override void OnLeave(int rowIndex, bool throughMouseClick)
		{
			base.OnLeave(rowIndex, throughMouseClick);

			// An empty value has no comment to look up, so the row's comment stays as it is.
			if (DataGridView.Rows[rowIndex].Cells["Value"].Value != null)
			{
				((CustomVariablesDataGridView)DataGridView).VariablesDialog.UpdateVariableType = false;

				// Automatically updates the comment of the custom dialog, for the sake of updating the comment of the specified row.
				string comment = ((CustomVariablesDataGridView)DataGridView).VariablesDialog.GetDisplayedComment(null, Definitions[0].Name, DataGridView.Rows[rowIndex].Cells["Value"].Value.ToString());
				// Variable type updates are switched off around this write, so setting the comment
				// does not also change the row's type.
				DataGridView.Rows[rowIndex].Cells["Comment"].Value = comment;

				((CustomVariablesDataGridView)DataGridView).VariablesDialog.UpdateVariableType = true;
			}
		}

		/// <summary>
		/// Paints this cell using the image and bounds provided. Called by the gridview.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="clipBounds"></param>
		/// <param name="cellBounds"></param>
		/// <param name="rowIndex"></param>
		/// <param name="cellState"></param>
		/// <param name="value"></param>
		/// <param name="formattedValue"></param>
		/// <param name="errorText"></param>
		/// <param name="cellStyle"></param>
		/// <param name="advancedBorderStyle"></param>
		/// <param name="paintParts"></param>
		/// <overrides><see cref="DataGridViewDropdownComboCell" /></overrides>
		protected override void Paint(
			Graphics graphics,
			Rectangle clipBounds,
			Rectangle cellBounds,
			int rowIndex,
			DataGridViewElementStates cellState,
			object value,
			object formattedValue,
			string errorText,
			DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts
		)
		{
			// The icon is loaded and copied on every paint, and the copy is disposed in the
			// finally block.
			Url url = new Url(String.Format("resources:/Images/VariablesDialogDropdownComboCell.Image.bmp"));
			Bitmap myBitmap = new Bitmap(ExternalImageManager.Shared.GetImage(url));

			try
			{
				// Text may use only the width the icon does not cover.
				int maxWidth = cellBounds.Width - myBitmap.Width;
				// Check if text fits.
				if (graphics.MeasureString(formattedValue as string, cellStyle.Font).Width > maxWidth)
				{
					string str = (string)formattedValue;
					// Characters are dropped from the end until the text plus "..." fits; if
					// nothing fits, only "..." is drawn.
					while (str.Length > 0 && graphics.MeasureString(str + "...", cellStyle.Font).Width > maxWidth)
					{
						str = str.Substring(0, str.Length - 1);
					}
					formattedValue = str + "...";
				}

				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

				// The icon is scaled to the cell height less 2 pixels and centred vertically, e.g.
				// a 22 pixel row gives a 20 pixel icon at Y + 1.
				int newSize = cellBounds.Height - 2;
				int y = cellBounds.Y + ((cellBounds.Height - newSize) / 2);
				float aspectRatio = (float)myBitmap.Width / (float)myBitmap.Height;
				// The width keeps the bitmap's aspect ratio: a 16x8 bitmap at height 20 is drawn
				// 40 wide.
				int newWidth = (int)(newSize * aspectRatio);
				int x = cellBounds.Right - newWidth - 4; // Subtract 4 pixels for the border width.
				var r = new Rectangle(x, y, newWidth, newSize);
				graphics.DrawImage(myBitmap, r);
			}
			finally
			{
				if (myBitmap != null)
					myBitmap.Dispose();
			}
		}
	}
}
