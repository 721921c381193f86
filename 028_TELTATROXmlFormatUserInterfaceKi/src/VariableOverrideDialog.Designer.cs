namespace TELTATRO.XmlFormatUserInterfaceKit
{
	partial class VariableOverrideDialog
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mSets = new TELTATRO.AppKit.DataGridViewEx();
			this.mReset = new System.Windows.Forms.Button();
			this.mEdit = new System.Windows.Forms.Button();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.mOK = new System.Windows.Forms.Button();
			this.mCancel = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.mVariables = new CustomVariablesDataGridView();
			((System.ComponentModel.ISupportInitialize)(this.mSets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mVariables)).BeginInit();
			this.SuspendLayout();
			// 
			// mSets
			// 
			this.mSets.AllowUserToAddRows = false;
			this.mSets.AllowUserToResizeRows = false;
			this.mSets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mSets.BackgroundColor = System.Drawing.SystemColors.Window;
			this.mSets.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.mSets.Location = new System.Drawing.Point(3, 3);
			this.mSets.MultiSelect = false;
			this.mSets.Name = "mSets";
			this.mSets.RowHeadersVisible = false;
			this.mSets.RowHeadersWidth = 4;
			this.mSets.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.mSets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.mSets.Size = new System.Drawing.Size(174, 360);
			this.mSets.TabIndex = 0;
			// 
			// mReset
			// 
			this.mReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mReset.Location = new System.Drawing.Point(3, 369);
			this.mReset.Name = "mReset";
			this.mReset.Size = new System.Drawing.Size(214, 22);
			this.mReset.TabIndex = 3;
			this.mReset.Text = "Restore Defaults...";
			// 
			// mEdit
			// 
			this.mEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mEdit.Location = new System.Drawing.Point(3, 369);
			this.mEdit.Name = "mEdit";
			this.mEdit.Size = new System.Drawing.Size(130, 22);
			this.mEdit.TabIndex = 2;
			this.mEdit.Text = "Edit Set";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.Location = new System.Drawing.Point(12, 12);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel2);
			this.splitContainer1.Size = new System.Drawing.Size(542, 394);
			this.splitContainer1.SplitterDistance = 180;
			this.splitContainer1.TabIndex = 4;
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.Location = new System.Drawing.Point(393, 429);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(75, 23);
			this.mOK.TabIndex = 5;
			this.mOK.Text = "OK";
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(475, 429);
			this.mCancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(79, 23);
			this.mCancel.TabIndex = 6;
			this.mCancel.Text = "Cancel";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.mSets, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.mEdit, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(180, 394);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.mReset, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.mVariables, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(358, 394);
			this.tableLayoutPanel2.TabIndex = 7;
			// 
			// mVariables
			// 
			this.mVariables.AllowUserToAddRows = false;
			this.mVariables.AllowUserToResizeRows = false;
			this.mVariables.BackgroundColor = System.Drawing.SystemColors.Window;
			this.mVariables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mVariables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.mVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mVariables.Location = new System.Drawing.Point(3, 3);
			this.mVariables.MultiSelect = false;
			this.mVariables.Name = "mVariables";
			this.mVariables.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.mVariables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.mVariables.Size = new System.Drawing.Size(352, 360);
			this.mVariables.TabIndex = 1;
			this.mVariables.VariablesDialog = null;
			this.mVariables.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
			this.mVariables.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.OnRowPostPaint);
			this.mVariables.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.OnSortCompare);
			this.mVariables.Click += new System.EventHandler(this.OnClick);
			// 
			// VariableOverrideDialog
			// 
			this.ClientSize = new System.Drawing.Size(566, 462);
			this.Controls.Add(this.mOK);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.splitContainer1);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(582, 500);
			this.Name = "VariableOverrideDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Variables";
			((System.ComponentModel.ISupportInitialize)(this.mSets)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mVariables)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.DataGridView mSets;
		private CustomVariablesDataGridView mVariables;
		private System.Windows.Forms.Button mReset;
		private System.Windows.Forms.Button mEdit;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Button mOK;
		private System.Windows.Forms.Button mCancel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
	}
}
