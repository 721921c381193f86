using TELTATRO.CoreKit;
using TELTATRO.AppKit;

namespace TELTATRO.XmlFormatUserInterfaceKit
{
    partial class SelectVariableDialog
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.mCancel = new System.Windows.Forms.Button();
            this.mOK = new System.Windows.Forms.Button();
            this.mNames = new CustomDataGridView();
            this.mSets = new CustomDataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.mNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mCancel
            // 
            this.mCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point( 335, 251 );
            this.mCancel.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 1 );
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size( 79, 23 );
            this.mCancel.TabIndex = 3;
            this.mCancel.Text = "Cancel";
            // 
            // mOK
            // 
            this.mOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.mOK.Location = new System.Drawing.Point( 253, 251 );
            this.mOK.Name = "mOK";
            this.mOK.Size = new System.Drawing.Size( 75, 23 );
            this.mOK.TabIndex = 2;
            this.mOK.Text = "OK";
            // 
            // mNames
            // 
            this.mNames.AllowUserToAddRows = false;
            this.mNames.AllowUserToResizeRows = false;
            this.mNames.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mNames.AutoCommitCheckBoxes = false;
            this.mNames.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.mNames.AutoSaveSettings = true;
            this.mNames.AutoSelectOnRightClick = true;
            this.mNames.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mNames.BorderColor = System.Drawing.Color.DarkGray;
            this.mNames.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mNames.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mNames.DisplayRowIndeces = false;
            this.mNames.HandleClipboardCommands = true;
            this.mNames.InLoadValue = 0;
            this.mNames.KeySearchColumnIndex = 0;
            this.mNames.ListValueColumn = null;
            this.mNames.Location = new System.Drawing.Point( 3, 3 );
            this.mNames.MultiSelect = false;
            this.mNames.Name = "mNames";
            this.mNames.RemoveRowsOnDelete = false;
            this.mNames.RemoveSelectedRowsOnDelete = false;
            this.mNames.RowHeadersVisible = false;
            this.mNames.RowHeadersWidth = 4;
            this.mNames.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.mNames.RowIndexFormat = stringFormat1;
            this.mNames.RowIndexFormatRightMargin = 5;
            this.mNames.SaveColumnOrder = true;
            this.mNames.SaveUniqueColumnOrder = true;
            this.mNames.ShowColumnHeaderContextMenu = false;
            this.mNames.Size = new System.Drawing.Size( 258, 227 );
            this.mNames.SupportsFind = false;
            this.mNames.SupportsReplace = false;
            this.mNames.SyncXml = false;
            this.mNames.SyncXmlChild = "Node";
            this.mNames.SyncXmlFromChildValues = false;
            this.mNames.SyncXmlRoot = "Root";
            this.mNames.TabIndex = 1;
            this.mNames.UpdateSelectedCheckBoxesInBulk = false;
            this.mNames.WithinInit = false;
            // 
            // mSets
            // 
            this.mSets.AllowUserToAddRows = false;
            this.mSets.AllowUserToResizeRows = false;
            this.mSets.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mSets.AutoCommitCheckBoxes = false;
            this.mSets.AutoPatchHeaderCellsWithNonBreakingSpaces = true;
            this.mSets.AutoSaveSettings = true;
            this.mSets.AutoSelectOnRightClick = true;
            this.mSets.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mSets.BorderColor = System.Drawing.Color.DarkGray;
            this.mSets.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mSets.DisplayRowIndeces = false;
            this.mSets.HandleClipboardCommands = true;
            this.mSets.InLoadValue = 0;
            this.mSets.KeySearchColumnIndex = 0;
            this.mSets.ListValueColumn = null;
            this.mSets.Location = new System.Drawing.Point( 3, 3 );
            this.mSets.MultiSelect = false;
            this.mSets.Name = "mSets";
            this.mSets.RemoveRowsOnDelete = false;
            this.mSets.RemoveSelectedRowsOnDelete = false;
            this.mSets.RowHeadersVisible = false;
            this.mSets.RowHeadersWidth = 4;
            this.mSets.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Far;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.mSets.RowIndexFormat = stringFormat2;
            this.mSets.RowIndexFormatRightMargin = 5;
            this.mSets.SaveColumnOrder = true;
            this.mSets.SaveUniqueColumnOrder = true;
            this.mSets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mSets.ShowColumnHeaderContextMenu = false;
            this.mSets.Size = new System.Drawing.Size( 128, 227 );
            this.mSets.SupportsFind = false;
            this.mSets.SupportsReplace = false;
            this.mSets.SyncXml = false;
            this.mSets.SyncXmlChild = "Node";
            this.mSets.SyncXmlFromChildValues = false;
            this.mSets.SyncXmlRoot = "Root";
            this.mSets.TabIndex = 0;
            this.mSets.UpdateSelectedCheckBoxesInBulk = false;
            this.mSets.WithinInit = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainer1.Location = new System.Drawing.Point( 12, 12 );
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add( this.mSets );
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add( this.mNames );
            this.splitContainer1.Size = new System.Drawing.Size( 402, 233 );
            this.splitContainer1.SplitterDistance = 134;
            this.splitContainer1.TabIndex = 4;
            // 
            // SelectVariableDialog
            // 
            this.AcceptButton = this.mOK;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size( 426, 284 );
            this.Controls.Add( this.splitContainer1 );
            this.Controls.Add( this.mOK );
            this.Controls.Add( this.mCancel );
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 434, 176 );
            this.Name = "SelectVariableDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Variables";
            ((System.ComponentModel.ISupportInitialize)(this.mNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSets)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout( false );
            this.splitContainer1.Panel2.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.Button mCancel;
        private System.Windows.Forms.Button mOK;
        private CustomDataGridView mNames;
        private CustomDataGridView mSets;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
