namespace TELTATRO.ServiceNowKit
{
    partial class DomainClientSpecControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._DomainSpec = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ClientSecret = new System.Windows.Forms.MaskedTextBox();
            this._ClientSecretLabel = new System.Windows.Forms.Label();
            this._ClientID = new System.Windows.Forms.TextBox();
            this._ClientIDLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Instance:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.label2.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(305, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = ".service-now.com";
            // 
            // _DomainSpec
            // 
            this._DomainSpec.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._DomainSpec.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this._DomainSpec.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this._DomainSpec.FormattingEnabled = true;
            this._DomainSpec.Location = new System.Drawing.Point(58, 33);
            this._DomainSpec.Name = "_DomainSpec";
            this._DomainSpec.Size = new System.Drawing.Size(241, 21);
            this._DomainSpec.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.groupBox1.Anchor |= System.Windows.Forms.AnchorStyles.Bottom;
			this.groupBox1.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this.groupBox1.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this._ClientSecret);
            this.groupBox1.Controls.Add(this._ClientSecretLabel);
            this.groupBox1.Controls.Add(this._ClientID);
            this.groupBox1.Controls.Add(this._ClientIDLabel);
            this.groupBox1.Location = new System.Drawing.Point(13, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(382, 114);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Client specification";
            // 
            // _ClientSecret
            // 
            this._ClientSecret.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._ClientSecret.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this._ClientSecret.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this._ClientSecret.Location = new System.Drawing.Point(7, 81);
            this._ClientSecret.Name = "_ClientSecret";
            this._ClientSecret.PasswordChar = '*';
            this._ClientSecret.Size = new System.Drawing.Size(369, 20);
            this._ClientSecret.TabIndex = 3;
            // 
            // _ClientSecretLabel
            // 
            this._ClientSecretLabel.AutoSize = true;
            this._ClientSecretLabel.Location = new System.Drawing.Point(7, 65);
            this._ClientSecretLabel.Name = "_ClientSecretLabel";
            this._ClientSecretLabel.Size = new System.Drawing.Size(68, 13);
            this._ClientSecretLabel.TabIndex = 2;
            this._ClientSecretLabel.Text = "Client secret:";
            // 
            // _ClientID
            // 
            this._ClientID.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._ClientID.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this._ClientID.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this._ClientID.Location = new System.Drawing.Point(7, 37);
            this._ClientID.Name = "_ClientID";
            this._ClientID.Size = new System.Drawing.Size(369, 20);
            this._ClientID.TabIndex = 1;
            // 
            // _ClientIDLabel
            // 
            this._ClientIDLabel.AutoSize = true;
            this._ClientIDLabel.Location = new System.Drawing.Point(7, 20);
            this._ClientIDLabel.Name = "_ClientIDLabel";
            this._ClientIDLabel.Size = new System.Drawing.Size(50, 13);
            this._ClientIDLabel.TabIndex = 0;
            this._ClientIDLabel.Text = "Client ID:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "https://";
            // 
            // DomainClientSpecControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._DomainSpec);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(407, 187);
            this.Name = "DomainClientSpecControl";
            this.Size = new System.Drawing.Size(407, 187);
            this.Text = "OAuth Client Specification";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _DomainSpec;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.MaskedTextBox _ClientSecret;
        private System.Windows.Forms.Label _ClientSecretLabel;
        private System.Windows.Forms.TextBox _ClientID;
        private System.Windows.Forms.Label _ClientIDLabel;
        private System.Windows.Forms.Label label3;
    }
}
