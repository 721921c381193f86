using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FileBrowserKit;
using TELTATRO.ReplicatedFileSystemKit;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.MitaFen
{
	public partial class SyndicateDestinationOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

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
            this.SyndicateOptionsGroup = new System.Windows.Forms.GroupBox();
            this.BrowseFolderButton = new System.Windows.Forms.Button();
            this.sync_attribute_DocumentDescription = new TELTATRO.AppKit.CustomComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.sync_attribute_DocumentName = new TELTATRO.ControlsKit.CustomTextBox();
            this.DocumentNameLabel = new System.Windows.Forms.Label();
            this.sync_attribute_Folder = new TELTATRO.ControlsKit.CustomTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sync_attribute_ClickUrl = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.SyndicateOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_DocumentDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // SyndicateOptionsGroup
            // 
            this.SyndicateOptionsGroup.Controls.Add(this.BrowseFolderButton);
            this.SyndicateOptionsGroup.Controls.Add(this.sync_attribute_DocumentDescription);
            this.SyndicateOptionsGroup.Controls.Add(this.label4);
            this.SyndicateOptionsGroup.Controls.Add(this.sync_attribute_DocumentName);
            this.SyndicateOptionsGroup.Controls.Add(this.DocumentNameLabel);
            this.SyndicateOptionsGroup.Controls.Add(this.sync_attribute_Folder);
            this.SyndicateOptionsGroup.Controls.Add(this.label1);
            this.SyndicateOptionsGroup.Controls.Add(this.sync_attribute_ClickUrl);
            this.SyndicateOptionsGroup.Controls.Add(this.label2);
            this.SyndicateOptionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyndicateOptionsGroup.Location = new System.Drawing.Point(0, 0);
            this.SyndicateOptionsGroup.Name = "SyndicateOptionsGroup";
            this.SyndicateOptionsGroup.Size = new System.Drawing.Size(628, 225);
            this.SyndicateOptionsGroup.TabIndex = 0;
            this.SyndicateOptionsGroup.TabStop = false;
            this.SyndicateOptionsGroup.Text = "Alnenia Syndicate";
            // 
            // BrowseFolderButton
            // 
            this.BrowseFolderButton.Location = new System.Drawing.Point(266, 67);
            this.BrowseFolderButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.BrowseFolderButton.Name = "BrowseFolderButton";
            this.BrowseFolderButton.Size = new System.Drawing.Size(28, 21);
            this.BrowseFolderButton.TabIndex = 13;
            this.BrowseFolderButton.Text = "...";
            // 
            // sync_attribute_DocumentDescription
            // 
            this.sync_attribute_DocumentDescription.EnableAsIsItem = true;
            this.sync_attribute_DocumentDescription.EnableDefaultItem = true;
            this.sync_attribute_DocumentDescription.Location = new System.Drawing.Point(38, 179);
            this.sync_attribute_DocumentDescription.Margin = new System.Windows.Forms.Padding(35, 5, 3, 3);
            this.sync_attribute_DocumentDescription.Name = "sync_attribute_DocumentDescription";
            this.sync_attribute_DocumentDescription.Size = new System.Drawing.Size(222, 24);
            this.sync_attribute_DocumentDescription.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 158);
            this.label4.Margin = new System.Windows.Forms.Padding(25, 10, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(142, 16);
            this.label4.TabIndex = 11;
            this.label4.Text = "Document Description:";
            // 
            // sync_attribute_DocumentName
            // 
            this.sync_attribute_DocumentName.DefaultText = null;
            this.sync_attribute_DocumentName.Location = new System.Drawing.Point(38, 123);
            this.sync_attribute_DocumentName.Margin = new System.Windows.Forms.Padding(35, 5, 3, 3);
            this.sync_attribute_DocumentName.Name = "sync_attribute_DocumentName";
            this.sync_attribute_DocumentName.Size = new System.Drawing.Size(222, 22);
            this.sync_attribute_DocumentName.TabIndex = 10;
            this.sync_attribute_DocumentName.Value = "";
            // 
            // DocumentNameLabel
            // 
            this.DocumentNameLabel.AutoSize = true;
            this.DocumentNameLabel.Location = new System.Drawing.Point(28, 102);
            this.DocumentNameLabel.Margin = new System.Windows.Forms.Padding(25, 10, 3, 0);
            this.DocumentNameLabel.Name = "DocumentNameLabel";
            this.DocumentNameLabel.Size = new System.Drawing.Size(111, 16);
            this.DocumentNameLabel.TabIndex = 9;
            this.DocumentNameLabel.Text = "Document Name:";
            // 
            // sync_attribute_Folder
            // 
            this.sync_attribute_Folder.DefaultText = null;
            this.sync_attribute_Folder.Location = new System.Drawing.Point(38, 67);
            this.sync_attribute_Folder.Margin = new System.Windows.Forms.Padding(35, 5, 3, 3);
            this.sync_attribute_Folder.Name = "sync_attribute_Folder";
            this.sync_attribute_Folder.Size = new System.Drawing.Size(222, 22);
            this.sync_attribute_Folder.TabIndex = 8;
            this.sync_attribute_Folder.Value = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 49);
            this.label1.Margin = new System.Windows.Forms.Padding(25, 10, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Folder:";
            // 
            // sync_attribute_ClickUrl
            // 
            this.sync_attribute_ClickUrl.AutoSize = true;
            this.sync_attribute_ClickUrl.Location = new System.Drawing.Point(66, 26);
            this.sync_attribute_ClickUrl.MaximumSize = new System.Drawing.Size(500, 0);
            this.sync_attribute_ClickUrl.Name = "sync_attribute_ClickUrl";
            this.sync_attribute_ClickUrl.Size = new System.Drawing.Size(68, 16);
            this.sync_attribute_ClickUrl.TabIndex = 3;
            this.sync_attribute_ClickUrl.TabStop = true;
            this.sync_attribute_ClickUrl.Text = "linkLabel1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 26);
            this.label2.Margin = new System.Windows.Forms.Padding(25, 10, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "URL:";
            // 
            // SyndicateDestinationOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.SyndicateOptionsGroup);
            this.MinimumSize = new System.Drawing.Size(624, 225);
            this.Name = "SyndicateDestinationOptions";
            this.Size = new System.Drawing.Size(628, 225);
            this.SyndicateOptionsGroup.ResumeLayout(false);
            this.SyndicateOptionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sync_attribute_DocumentDescription)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox SyndicateOptionsGroup;
        private System.Windows.Forms.LinkLabel sync_attribute_ClickUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ControlsKit.CustomTextBox sync_attribute_Folder;
        private System.Windows.Forms.Label DocumentNameLabel;
        private ControlsKit.CustomTextBox sync_attribute_DocumentName;
        private AppKit.CustomComboBox sync_attribute_DocumentDescription;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button BrowseFolderButton;

		public string ClickUrl
		{
			get { return sync_attribute_ClickUrl.Text; }
			set
			{
				sync_attribute_ClickUrl.Invoke((Action)(() =>
				{
					sync_attribute_ClickUrl.Text = value;
					if (sync_attribute_ClickUrl.Links.Count == 0)
						sync_attribute_ClickUrl.Links.Add(new LinkLabel.Link());
					sync_attribute_ClickUrl.Links[0].LinkData = value;

					RunOperation(sync_attribute_ClickUrl);
				}));
			}
		}

		public void InitLocalizedStrings()
		{
			SyndicateOptionsGroup.Text = S.Get(4, "Alnenia Syndicate");
			label4.Text = S.Get(5, "Document Description:");
			DocumentNameLabel.Text = S.Get(6, "Document Name:");
			label1.Text = S.Get(7, "Folder:");
			sync_attribute_ClickUrl.Text = S.Get(8, "linkLabel1");
			label2.Text = S.Get(9, "URL:");
		}

		private async void sync_attribute_ClickUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs linkArgs)
		{
			Url url;
            if (Url.TryParse(sync_attribute_ClickUrl.Text, out url))
            using (var client = new SyndicateClient { Root = url })
			{
				try
				{
					var config = await client.GetAuthConfigAsync();
					if (Uri.TryCreate(config?.LoginUrl, UriKind.Absolute, out var loginUri) &&
						(loginUri.Scheme == Uri.UriSchemeHttps || loginUri.Scheme == Uri.UriSchemeHttp))
						System.Diagnostics.Process.Start(config.LoginUrl);
				}
				catch (Exception ex)
				{
					Dialog.UA.ConfirmOK(ex.Message);
				}
			}
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);

			sync_attribute_Folder.DefaultText = S.Get(1, "MyFolder/Subfolder");
			sync_attribute_DocumentName.DefaultText = S.Get(2, "(Default) use target name");
			sync_attribute_ClickUrl.LinkClicked += sync_attribute_ClickUrl_LinkClicked;
			Dialog.AddDefaultList(sync_attribute_DocumentDescription, S.Get(3, "(Default) use target comment"));
			Dialog.AddNoneList(sync_attribute_DocumentDescription);
		}

		protected override async Task OnControlClickedAsync(Control c)
		{
			await base.OnControlClickedAsync(c);

			if (c == BrowseFolderButton)
			{
				DestinationDialog.GetCredentials(DestinationDialog.Host, out var user, out var password);
				using (var client = new SyndicateClient { Root = new Url("https://" + DestinationDialog.Host) })
				{
					try
					{
						await client.Authenticate(DestinationDialog.BasicLogin, user, password);

						var folders = await client.GetFoldersAsync();
						var folder = client.CreateFolderTree(folders);

                        if (folder == null)
                        {
                            Dialog.UA.ConfirmOK("Unable to retrieve folder data.");
                            return;
                        }
                        else
                        using (var dlg = new SyndicateFolderDialog(new RfsSyndicate(folder)))
						{
							dlg.Text = "Select Folder";

							var currentPath = sync_attribute_Folder.Value?.ToString();
							if (!string.IsNullOrEmpty(currentPath))
								dlg.InitialDirectory = folder.Name + '/' + currentPath;

							dlg.AllowRename = false;
							dlg.CanDrag = false;
							dlg.CanNodesDisplaySourceControl = false;
							dlg.CanBrowserDisplayContextMenu = false;
							dlg.CanCreateFolders = false;

							if (dlg.Run(this) == DialogResult.OK)
							{
								if (dlg.SelectedFolder != null)
								{
									var f = (dlg.SelectedFolder.Tag as Folder);
									if (f == folder)
										sync_attribute_Folder.Value = string.Empty;
									else
										sync_attribute_Folder.Value = f.ToString();
                                    
									Dialog.RunOperation(sync_attribute_Folder);
								}
							}
						}
					}
					catch (HttpWebException ex)
					{
						Dialog.UA.ConfirmOK(ex.Message);
					}
				}
			}
		}

		protected override void OnUpdateUI(Control c)
		{
			BrowseFolderButton.Enabled = DestinationDialog.HasCredentials;

			base.OnUpdateUI(c);
		}

		/// <summary>
		/// Performs extra validation of the data and sets Cancel property in case
		/// any of the properties does not validate.
		/// </summary>
		/// <param name="e">A System.ComponentModel.CancelEventArgs event.</param>
		protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidateInput(e);

			if (!new ReservedCharacterValidator("Document name", '\\', '/').TryValidateWithUI(sync_attribute_DocumentName.Text))
			{
				e.Cancel = true;
				return;
			}
		}
	}
}
