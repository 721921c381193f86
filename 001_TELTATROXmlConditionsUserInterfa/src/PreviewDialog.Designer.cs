namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    public partial class PreviewDialog
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code


        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.mLabel = new System.Windows.Forms.Label();
            this.wizardDividerControl1 = new TELTATRO.AppKit.WizardDividerControl();
            this.mPanel = new System.Windows.Forms.Panel();
            this.mTargetSelector = new System.Windows.Forms.ComboBox();
            this.mTopicSelector = new System.Windows.Forms.Button();
            this.mTopicName = new System.Windows.Forms.TextBox();
            this.mExpression = new System.Windows.Forms.TextBox();
            this.mModifyExpression = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.AutoSize = true;
            this.mLabel.Location = new System.Drawing.Point(14, 88);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(239, 25);
            this.mLabel.TabIndex = 0;
            this.mLabel.Text = "Conditional Expression:";
            // 
            // wizardDividerControl1
            // 
            this.wizardDividerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardDividerControl1.Location = new System.Drawing.Point(0, 119);
            this.wizardDividerControl1.Name = "wizardDividerControl1";
            this.wizardDividerControl1.Size = new System.Drawing.Size(377, 2);
            this.wizardDividerControl1.TabIndex = 3;
            this.wizardDividerControl1.TabStop = false;
            // 
            // mPanel
            // 
            this.mPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanel.Location = new System.Drawing.Point(0, 119);
            this.mPanel.Name = "mPanel";
            this.mPanel.Size = new System.Drawing.Size(377, 302);
            this.mPanel.TabIndex = 4;
            // 
            // mTargetSelector
            // 
            this.mTargetSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTargetSelector.FormattingEnabled = true;
            this.mTargetSelector.Location = new System.Drawing.Point(136, 49);
            this.mTargetSelector.Name = "mTargetSelector";
            this.mTargetSelector.Size = new System.Drawing.Size(196, 33);
            this.mTargetSelector.TabIndex = 5;
            // 
            // mTopicSelector
            // 
            this.mTopicSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mTopicSelector.Location = new System.Drawing.Point(338, 21);
            this.mTopicSelector.Name = "mTopicSelector";
            this.mTopicSelector.Size = new System.Drawing.Size(31, 21);
            this.mTopicSelector.TabIndex = 4;
            this.mTopicSelector.Text = "...";
            // 
            // mTopicName
            // 
            this.mTopicName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTopicName.Location = new System.Drawing.Point(136, 22);
            this.mTopicName.Name = "mTopicName";
            this.mTopicName.Size = new System.Drawing.Size(196, 31);
            this.mTopicName.TabIndex = 3;
            // 
            // mExpression
            // 
            this.mExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mExpression.Location = new System.Drawing.Point(136, 76);
            this.mExpression.Multiline = true;
            this.mExpression.Name = "mExpression";
            this.mExpression.ReadOnly = true;
            this.mExpression.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mExpression.Size = new System.Drawing.Size(196, 37);
            this.mExpression.TabIndex = 5;
            // 
            // mModifyExpression
            // 
            this.mModifyExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mModifyExpression.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mModifyExpression.FlatAppearance.BorderSize = 0;
            this.mModifyExpression.Location = new System.Drawing.Point(338, 82);
            this.mModifyExpression.Name = "mModifyExpression";
            this.mModifyExpression.Padding = new System.Windows.Forms.Padding(1);
            this.mModifyExpression.Size = new System.Drawing.Size(25, 25);
            this.mModifyExpression.TabIndex = 66;
            this.mModifyExpression.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 25);
            this.label1.TabIndex = 4;
            this.label1.Text = "Target:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 25);
            this.label2.TabIndex = 5;
            this.label2.Text = "File:";
            // 
            // PreviewDialog
            // 
            this.ClientSize = new System.Drawing.Size(375, 418);
            this.Controls.Add(this.wizardDividerControl1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mTopicSelector);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mTargetSelector);
            this.Controls.Add(this.mModifyExpression);
            this.Controls.Add(this.mTopicName);
            this.Controls.Add(this.mExpression);
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.mPanel);
            this.MinimizeBox = false;
            this.Name = "PreviewDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Preview";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mLabel;
        private TELTATRO.AppKit.WizardDividerControl wizardDividerControl1;
        private System.Windows.Forms.Panel mPanel;
        private System.Windows.Forms.TextBox mExpression;
        private System.Windows.Forms.Button mModifyExpression;
        private System.Windows.Forms.Button mTopicSelector;
        public System.Windows.Forms.TextBox mTopicName;
        public System.Windows.Forms.ComboBox mTargetSelector;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
