/*
 * Lets the user assign each column of the workbook's first worksheet to a term property and a
 * reference, and exposes the sheet's text row by row through RowValues. The constructor adds one
 * grid row per sheet column, so a grid row index equals the zero-based sheet column. With the
 * header checkbox checked, IdentifyColumnHeaders pre-selects properties from the text in row 0.
 * Each change in the Term Property column runs dgvMapping_CellValueChanged, which rebuilds the
 * Reference choices of every row. Accepting the dialog copies each row that has a property into
 * Mapping as (column index, property, reference).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlKit;

namespace TELTATRO.MsExcelKit
{
	public class ExcelTermMappingDialog : Dialog
	{
		#region Attributes

		private System.ComponentModel.IContainer components;
		private DataGridView dgvMapping;
		private Button btnOK;
		private Button btnCancel;
        private Label lblColumnMapping;
        private CheckBox cbFirstRow;
        private DataGridViewTextBoxColumnEx Column;
        private DataGridViewComboBoxColumn TermProperty;
        private DataGridViewComboBoxColumn Reference;
        /// <summary>
        /// Kept from the constructor so that RowValues reads the same workbook the grid rows were
        /// built from.
        /// </summary>
        private MsExcelAsposeWrapper mWrapper;
		#endregion

		#region Properties

		/// <summary>
		/// Filled only in OnAcceptInput; each item is (zero-based sheet column, selected property
		/// text, selected reference text), in grid row order.
		/// </summary>
		public List<Tuple<int, string, string>> Mapping { get; private set; }

		public Dictionary<int, string[]> RowValues
        {
			get
			{
                // Rebuilt on every get. When the header checkbox is checked, row 0 is skipped and
                // every key shifts down by one, so a cell at sheet row 3, column 2 lands in
                // result[2][2]. Each array has MaxDataColumn + 1 slots, empty cells stay null, and
                // a row with no cells has no key.
                var result = new Dictionary<int, string[]>();
                foreach (Aspose.Cells.Cell cell in mWrapper.CurrentWorkBook.Worksheets[0].Cells)
                {
                    if (cell.Row == 0 && cbFirstRow.Checked)
                        continue;
                    if (!result.ContainsKey(cell.Row - (cbFirstRow.Checked ? 1 : 0)))
                    {
                        result[cell.Row - (cbFirstRow.Checked ? 1 : 0)] = new string[mWrapper.CurrentWorkBook.Worksheets[0].Cells.MaxDataColumn + 1];
                    }
                    // A cell whose column lies past the array width is dropped instead of being
                    // indexed out of range.
                    if (cell.Column < result[cell.Row - (cbFirstRow.Checked ? 1 : 0)].Length) 
                        result[cell.Row - (cbFirstRow.Checked ? 1 : 0)][cell.Column] = cell.StringValue;  
                }
                return result;
			}
		}

		#endregion


		#region Internationalization

		/// <summary>
		/// Replaces the designer's English texts with localized ones; each call pairs a string id
		/// with its default text.
		/// </summary>
		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			Text = LocalizedStrings.Get(11, "Column Mapping");
            cbFirstRow.Text = LocalizedStrings.Get(10, "Use first row as column headers");
            lblColumnMapping.Text = LocalizedStrings.Get(9, "Map columns below");
			btnCancel.Text = SharedStrings.DialogCancel;
			btnOK.Text = SharedStrings.DialogOK;
            Reference.HeaderText = LocalizedStrings.Get(8, "Reference");
            TermProperty.HeaderText = LocalizedStrings.Get(7, "Term Property");
            Column.HeaderText = LocalizedStrings.Get(6, "Column");
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Supplies the items of every Term Property combo and the list that IdentifyColumnHeaders
		/// matches row 0 text against, ignoring case.
		/// </summary>
		string[] mTermProperties = { LocalizedStrings.Get(4, "Term"), "Definition", "Usage", "Context", "Gender", "Type", "Location", "Customer", "Project", "Source", "Geographical Usage", "Part Of Speech", "Subject" };

		public ExcelTermMappingDialog(MsExcelAsposeWrapper wrapper)
		{
			InitializeComponent();

			Mapping = new List<Tuple<int, string, string>>();
			// Adds one grid row per sheet column, from 0 through MaxDataColumn.
			// GetColNameFromIndex expects a 1-based number, so i + 1 is passed and i = 0 shows
			// "A".
			for (int i = 0; i <= wrapper.CurrentWorkBook.Worksheets[0].Cells.MaxDataColumn; i++)
			{
				int row = dgvMapping.Rows.Add();
				
				dgvMapping.Rows[row].Cells[0].Value = GetColNameFromIndex(i+1);
                (dgvMapping.Rows[row].Cells[1] as DataGridViewComboBoxCell).Items.AddRange(mTermProperties);
            }
            mWrapper = wrapper;
			// The handlers are attached before IdentifyColumnHeaders runs, so the property values
			// it sets also fill the Reference choices.
			dgvMapping.CellValueChanged += new DataGridViewCellEventHandler(dgvMapping_CellValueChanged);
            dgvMapping.DataError += new DataGridViewDataErrorEventHandler(DgvMapping_DataError);

            HelpSystemCSHID = "Column_Mapping_Dialog";
            if (cbFirstRow.Checked)
                IdentifyColumnHeaders(wrapper);
        }

        /// <summary>
        /// Attaching a handler, even an empty one, keeps the grid from showing its default
        /// data-error dialog, for example when a combo cell holds a value that is not among its
        /// items.
        /// </summary>
        private void DgvMapping_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Reads sheet row 0 and stops at the first cell of any later row, which relies on the
        /// cells being enumerated row by row. Text equal to a language name (case-sensitive) maps
        /// that column to Term with that language; otherwise text matching a term property,
        /// ignoring case, selects that property. The property is set before the reference, so the
        /// change handler has already filled the Reference items.
        /// </summary>
        private void IdentifyColumnHeaders(MsExcelAsposeWrapper wrap)
        {
            foreach (Aspose.Cells.Cell cell in wrap.CurrentWorkBook.Worksheets[0].Cells)
            {
                if (cell.Row != 0)
                {
                    break;
                }
                var lang = XmlLanguageManager.Shared.Where(x => x.Language == cell.StringValue).FirstOrDefault();
                if (lang != null)
                {
                    dgvMapping.Rows[cell.Column].Cells[1].Value = LocalizedStrings.Get(5, "Term");
                    dgvMapping.Rows[cell.Column].Cells[2].Value = lang.Language;
                }
                else
                {
                    var property = mTermProperties.Where(tp => tp.ToLowerInvariant() == cell.StringValue.ToLowerInvariant()).FirstOrDefault();
                    if (property != null)
                    {
                        dgvMapping.Rows[cell.Column].Cells[1].Value = property;
                    }
                }
            }
        }

        /// <summary>
        /// Only edits in the Term Property column matter. Every row is recomputed, because a row
        /// switching to or from Term changes the choices offered by all the non-Term rows.
        /// </summary>
        private void dgvMapping_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 1)
			{
                foreach (DataGridViewRow row in dgvMapping.Rows)
                {
                    if (dgvMapping.Rows[row.Index].Cells[e.ColumnIndex].Value != null)
                    {
                        var cell = row.Cells[2] as DataGridViewComboBoxCell;
                        // Term rows choose a language from every shared language whose code is
                        // neither empty nor "none". A missing value, or one no longer listed,
                        // becomes the first language.
                        if (dgvMapping.Rows[row.Index].Cells[e.ColumnIndex].Value.ToString() == LocalizedStrings.Get(5, "Term"))
                        {
                            cell.Items.Clear();
                            foreach (var xmllanguage in XmlLanguageManager.Shared)
                            {
                                if (xmllanguage.Code != "none" && !string.IsNullOrEmpty(xmllanguage.Code))
                                {
                                    cell.Items.Add(xmllanguage.Language);
                                }
                            }
                            if (cell.Value == null || !cell.Items.Contains(cell.Value))
                            {
                                cell.Value = cell.Items[0];
                            }
                        }
                        else
                        {
                            // Other rows choose "All" or the letter of a column mapped to Term.
                            // With columns A and C set to Term the list is "All", "A", "C", and an
                            // earlier choice is kept only while it is still listed.
                            var currentValue = cell.Value == null ? null : cell.Value.ToString();
                            var rows = dgvMapping.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[1].Value != null && r.Cells[1].Value.ToString() == LocalizedStrings.Get(5, "Term")).ToList().Select(r => r.Cells[0].Value.ToString());
                            var items = rows.ToList();
                            items.Insert(0, "All");
                            cell.Items.Clear();
                            cell.Items.AddRange(items.ToArray());
                            if (currentValue != null && cell.Items.Contains(currentValue))
                            {
                                cell.Value = currentValue;
                            }
                            else
                            {
                                cell.Value = "All";
                            }
                        }
                    }
                }
			}
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Rows without a property are skipped. The grid row index is stored as the sheet column
		/// because the constructor created the rows in column order. Mapping is appended to, not
		/// cleared, before the base call.
		/// </summary>
		protected override void OnAcceptInput(EventArgs e)
		{
            foreach (DataGridViewRow row in dgvMapping.Rows)
			{
				if (row.Cells[1].Value != null && !string.IsNullOrEmpty(row.Cells[1].Value.ToString()))
				{
                    Tuple<int, string, string> mapping = new Tuple<int, string, string>(
                        row.Index,
                        row.Cells[1].Value.ToString(),
                        row.Cells[2].Value.ToString()
                    );
                    this.Mapping.Add(mapping);
				}
			}
			base.OnAcceptInput(e);
		}
        #endregion

        #region Helper methods

        /// <summary>
        /// Converts a 1-based column number to its letter name in bijective base 26. For 28, modulo
        /// 1 gives 'B' and the dividend becomes (28 - 1) / 26 = 1; then modulo 0 gives 'A', which
        /// yields "AB". Zero or negative input returns an empty string.
        /// </summary>
        public static string GetColNameFromIndex(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;

            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = ((dividend - modulo) / 26);
            }

            return columnName;
        }

        /// <summary>
        /// Inverse of GetColNameFromIndex and case-insensitive: for "ab", 'A' gives 1, then 1 * 26
        /// + 2 = 28.
        /// </summary>
        public static int GetColNumberFromName(string columnName)
        {
            char[] characters = columnName.ToUpperInvariant().ToCharArray();
            int sum = 0;
            for (int i = 0; i < characters.Length; i++)
            {
                sum *= 26;
                sum += (characters[i] - 65 + 1);
            }
            return sum;
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. cbFirstRow starts checked, which is why the constructor calls
		/// IdentifyColumnHeaders by default. The Column column is read-only, and EditOnEnter opens
		/// a cell for editing as soon as it gets focus.
		/// </summary>
		private void InitializeComponent()
		{
            this.dgvMapping = new TELTATRO.AppKit.DataGridViewEx();
            this.Column = new TELTATRO.AppKit.DataGridViewTextBoxColumnEx();
            this.TermProperty = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Reference = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblColumnMapping = new System.Windows.Forms.Label();
            this.cbFirstRow = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvMapping
            // 
            this.dgvMapping.AllowUserToAddRows = false;
            this.dgvMapping.AllowUserToDeleteRows = false;
            this.dgvMapping.AllowUserToResizeRows = false;
            this.dgvMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMapping.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column,
            this.TermProperty,
            this.Reference});
            this.dgvMapping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvMapping.Location = new System.Drawing.Point(12, 37);
            this.dgvMapping.MultiSelect = false;
            this.dgvMapping.Name = "dgvMapping";
            this.dgvMapping.RowHeadersVisible = false;
            this.dgvMapping.Size = new System.Drawing.Size(419, 199);
            this.dgvMapping.TabIndex = 0;
            // 
            // Column
            // 
            this.Column.HeaderText = "Column";
            this.Column.Name = "Column";
            this.Column.ReadOnly = true;
            // 
            // TermProperty
            // 
            this.TermProperty.HeaderText = "Term Property";
            this.TermProperty.Name = "TermProperty";
            // 
            // Reference
            // 
            this.Reference.HeaderText = "Reference";
            this.Reference.Name = "Reference";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(275, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblColumnMapping
            // 
            this.lblColumnMapping.AutoSize = true;
            this.lblColumnMapping.Location = new System.Drawing.Point(13, 16);
            this.lblColumnMapping.Name = "lblColumnMapping";
            this.lblColumnMapping.Size = new System.Drawing.Size(101, 13);
            this.lblColumnMapping.TabIndex = 3;
            this.lblColumnMapping.Text = "Map columns below";
            // 
            // cbFirstRow
            // 
            this.cbFirstRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFirstRow.AutoSize = true;
            this.cbFirstRow.Checked = true;
            this.cbFirstRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFirstRow.Location = new System.Drawing.Point(12, 242);
            this.cbFirstRow.Name = "cbFirstRow";
            this.cbFirstRow.Size = new System.Drawing.Size(176, 17);
            this.cbFirstRow.TabIndex = 4;
            this.cbFirstRow.Text = "Use first row as column headers";
            this.cbFirstRow.UseVisualStyleBackColor = true;
            // 
            // ExcelTermMappingDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(443, 275);
            this.Controls.Add(this.cbFirstRow);
            this.Controls.Add(this.lblColumnMapping);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvMapping);
            this.MinimumSize = new System.Drawing.Size(459, 314);
            this.Name = "ExcelTermMappingDialog";
            this.Text = "Column Mapping";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
