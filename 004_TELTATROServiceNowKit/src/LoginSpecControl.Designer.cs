namespace TELTATRO.ServiceNowKit
{
    partial class LoginSpecControl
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
            this._UsernameText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._PasswordText = new System.Windows.Forms.TextBox();
            this.mRequiredPerms = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "User name:";
            // 
            // _UsernameText
            // 
            this._UsernameText.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._UsernameText.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this._UsernameText.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this._UsernameText.Location = new System.Drawing.Point(3, 26);
            this._UsernameText.Name = "_UsernameText";
            this._UsernameText.Size = new System.Drawing.Size(377, 20);
            this._UsernameText.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password:";
            // 
            // _PasswordText
            // 
            this._PasswordText.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._PasswordText.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			this._PasswordText.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this._PasswordText.Location = new System.Drawing.Point(3, 65);
            this._PasswordText.Name = "_PasswordText";
            this._PasswordText.PasswordChar = '*';
            this._PasswordText.Size = new System.Drawing.Size(377, 20);
            this._PasswordText.TabIndex = 3;
            // 
            // mRequiredPerms
            // 
            this.mRequiredPerms.AutoSize = true;
            this.mRequiredPerms.Location = new System.Drawing.Point(3, 92);
            this.mRequiredPerms.Name = "mRequiredPerms";
            this.mRequiredPerms.Size = new System.Drawing.Size(110, 13);
            this.mRequiredPerms.TabIndex = 4;
            this.mRequiredPerms.Text = "Required permissions:";
            // 
            // LoginSpecControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.mRequiredPerms);
            this.Controls.Add(this._PasswordText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._UsernameText);
            this.Controls.Add(this.label1);
            this.Name = "LoginSpecControl";
            this.Size = new System.Drawing.Size(383, 169);
            this.Text = "Login Information";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _UsernameText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _PasswordText;
        private System.Windows.Forms.Label mRequiredPerms;
    }
}
