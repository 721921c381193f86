/*
 * Lets the user pick one table-of-contents file from TocUrls. OnDialogInit builds a two-column
 * grid of file name and folder path and tags each row with its Url. OnAcceptInput copies the first
 * selected row's Url into SelectedToc. Callers set TocUrls and Message before showing the dialog
 * and read SelectedToc afterwards; it stays null if no row was selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultELearningKit
{
	public class SelectTestTocDialog : Dialog
	{
		#region Data

		UrlList _TocUrls;
		IUrl _SelectedToc;
		string _Message;

		#endregion
		#region Construction

		/// <summary>
		/// SelectTestTocDialog constructor
		/// </summary>
		public SelectTestTocDialog()
		{
			InitializeComponent();
		}

		#endregion
		#region Operation

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			// Set strings
			mOK.Text = SharedStrings.DialogOK;

			mCancel.Text = SharedStrings.DialogCancel;

			Text = CatapultStrings.Get(3, "Select TOC");
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
			
			label1.Text = Message;
			
			// Initialize table.
			mTable.Rows.Clear();
			// Full-row selection makes SelectedRows return whole rows, which OnAcceptInput reads;
			// double-clicking a cell is routed to AcceptOnDoubleClick.
			mTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			mTable.CellDoubleClick += AcceptOnDoubleClick;
			mTable.BackgroundColor = Color.White;
			mTable.BorderStyle = BorderStyle.Fixed3D;
			mTable.AllowUserToAddRows = false;
			mTable.AllowUserToDeleteRows = false;
			mTable.AllowUserToOrderColumns = false;
			mTable.AllowUserToResizeColumns = true;
			mTable.AllowUserToResizeRows = false;
			mTable.RowHeadersVisible = false;

			{
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn()
				{
					Name = "File",
					HeaderText = CatapultStrings.Get(1, "File"),
					AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
					ReadOnly = true,
					MinimumWidth = DpiScaleHelper.GetScaledIntX(100),
				};
				mTable.Columns.Add(col);
			}

			{
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn()
				{
					Name = "Path",
					HeaderText = CatapultStrings.Get(2, "Path"),
					ReadOnly = true,
					Resizable = DataGridViewTriState.True,
					AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
				};
				mTable.Columns.Add(col);
			}

			// In preview mode the grid gets its columns but no rows, so TocUrls may be unset
			// there. Otherwise TocUrls must be set, and its items must be Url instances because of
			// the cast in the loop.
			if (!PreviewMode)
			{
				// Fill table rows.
				foreach (Url url in TocUrls)
				{
					var row = AddRow(mTable,
						url.Name,
						url.ToFolder().ToString()
						);
					row.Tag = url;
				}
			}
		}

		protected override void OnAcceptInput(EventArgs e)
		{
			foreach (DataGridViewRow row in mTable.SelectedRows)
			{
				// Rows without a Url tag are skipped, and only the first tagged selected row
				// counts.
				var toc = row.Tag as Url;

				if (toc != null)
				{
					SelectedToc = toc;
					break;
				}
			}

			base.OnAcceptInput(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Properties

		public UrlList TocUrls
		{
			get { return _TocUrls; }
			set { _TocUrls = value; }
		}

		public IUrl SelectedToc
		{
			get { return _SelectedToc; }
			private set { _SelectedToc = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}
		#endregion
		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.mTable = new TELTATRO.AppKit.DataGridViewEx();
            this.mOK = new System.Windows.Forms.Button();
            this.mCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mTable)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(177, 13);
            this.label1.TabIndex = 0;
            // 
            // mTable
            // 
            this.mTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.mTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(1);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mTable.DefaultCellStyle = dataGridViewCellStyle1;
            this.mTable.Location = new System.Drawing.Point(15, 35);
            this.mTable.Name = "mTable";
            this.mTable.Size = new System.Drawing.Size(396, 186);
            this.mTable.TabIndex = 2;
            // 
            // mOK
            // 
            this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOK.Location = new System.Drawing.Point(258, 234);
            this.mOK.Name = "mOK";
            this.mOK.Size = new System.Drawing.Size(75, 23);
            this.mOK.TabIndex = 3;
            this.mOK.Text = "OK";
            this.mOK.UseVisualStyleBackColor = true;
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point(339, 234);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(75, 23);
            this.mCancel.TabIndex = 4;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            // 
            // SelectTestTocDialog
            // 
            this.AcceptButton = this.mOK;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size(426, 269);
            this.Controls.Add(this.mCancel);
            this.Controls.Add(this.mOK);
            this.Controls.Add(this.mTable);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(221, 231);
            this.Name = "SelectTestTocDialog";
            this.Text = "Select TOC";
            ((System.ComponentModel.ISupportInitialize)(this.mTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private IContainer components;
        private Label label1;
        private Button mOK;
        private Button mCancel;
        private DataGridViewEx mTable;
        #endregion
    }
}
