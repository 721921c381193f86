/*
 * Lets the user choose among three fixed channels and exchanges the choice as a comma-separated
 * string of Literal:Value pairs. Each ChannelsModel in Items carries a Selected flag that is the
 * shared state. Assigning SelectedChannels sets flags, showing the dialog copies them to the check
 * boxes, and ItemCheck copies the user's clicks back. SelectedChannels should be assigned before
 * the dialog is shown, since check boxes are only set when it becomes visible.
 */
namespace TELTATRO.SalesforceKit
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;
    using TELTATRO.AppKit;

    public class ChannelsDialog : Dialog
    {
        private IContainer components = null;

        private Button mCancelButton;

        private Button mOKButton;

        private CheckedListBox mChannelsList;

        private GroupBox mChannelsGroup;

        /// <summary>
        /// A fixed list built in the constructor; its order gives the check-box indexes used in
        /// OnDialogVisible.
        /// </summary>
        public List<ChannelsModel> Items { get; private set; } 

        public string SelectedChannels
        {
            get
            {
                // Always begins with the Internal App:App entry, then adds a Literal:Value pair
                // for each selected item in list order. With Partner and Public Knowledge Base
                // selected this gives Internal App:App,Partner:Prm,Public Knowledge Base:Pkb.
                string literals = "Internal App:App";

                foreach (var item in Items)
                {
                    if (item.Selected)
                    {
                        literals += $",{item.Literal}:{item.Value}";
                    }
                }

                return literals;
            }
            set
            {
                // Only sets flags to true and never clears any. Entries matching no item, such as
                // the leading Internal App:App, are ignored.
                foreach (var literal in value.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries))
                {
                    foreach (var item in Items)
                    {
                        string[] parsed = literal.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

                        // An entry matches an item when its part after the colon equals Value, or
                        // else when its part before the colon does, so both Partner:Prm and a bare
                        // Prm select the Partner item. The continue skips the second test once the
                        // first has matched.
                        if (parsed.Count() > 1 && item.Value.Equals(parsed[1]))
                        {
                            item.Selected = true;

                            continue;
                        } 
                        
                        if (item.Value.Equals(parsed[0]))
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
        }

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();

            this.Text = S.Get(26/*Select Channels*/, "Select Channels");
            mChannelsGroup.Text = S.Get(25/*Channels:*/,"Channels:");
            mOKButton.Text = SharedStrings.DialogOK;
            mCancelButton.Text = SharedStrings.DialogCancel;
        }

        public ChannelsDialog()
        {
            // Items must exist before the list is bound to it below.
            Items = new List<ChannelsModel>(new ChannelsModel[] {
                new ChannelsModel() { Literal = S.Get(22/*Partner*/, "Partner"), Value = "Prm" },
                new ChannelsModel() { Literal = S.Get(23/*Customer*/, "Customer"), Value = "Csp" },
                new ChannelsModel() { Literal = S.Get(24/*Public Knowledge Base*/, "Public Knowledge Base"), Value = "Pkb", },
            });

            this.InitializeComponent();

            mChannelsList.DataSource = Items;
            mChannelsList.ValueMember = nameof(ChannelsModel.Selected);
            mChannelsList.DisplayMember = nameof(ChannelsModel.Literal);
            // ItemCheck fires before the box changes, so the new state is read from NewValue
            // rather than from the list.
            mChannelsList.ItemCheck += (o, icea) => ((mChannelsList.Items[icea.Index]) as ChannelsModel).Selected = icea.NewValue == CheckState.Checked;
        }

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
        }

        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);

            // Check state is not bound to Selected, so it is copied by position. count advances
            // for every item so indexes stay aligned with Items, and only true flags are applied.
            var count = 0;

            foreach(var item in Items)
            {
                if (item.Selected)
                {
                    mChannelsList.SetItemChecked(count, item.Selected);
                }

                ++count;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the literal texts set here are replaced by InitLocalizedStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mChannelsList = new System.Windows.Forms.CheckedListBox();
            this.mChannelsGroup = new System.Windows.Forms.GroupBox();
            this.mChannelsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mCancelButton
            // 
            this.mCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(566, 418);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(146, 42);
            this.mCancelButton.TabIndex = 0;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // mOKButton
            // 
            this.mOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOKButton.Location = new System.Drawing.Point(408, 418);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(146, 42);
            this.mOKButton.TabIndex = 1;
            this.mOKButton.Text = "OK";
            this.mOKButton.UseVisualStyleBackColor = true;
            // 
            // mChannelsList
            // 
            this.mChannelsList.CheckOnClick = true;
            this.mChannelsList.Dock = DockStyle.Fill;
            this.mChannelsList.FormattingEnabled = true;
            this.mChannelsList.Location = new System.Drawing.Point(3, 27);
            this.mChannelsList.Name = "mChannelsList";
            this.mChannelsList.Size = new System.Drawing.Size(694, 370);
            this.mChannelsList.TabIndex = 2;
            // 
            // mChannelsGroup
            // 
            this.mChannelsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mChannelsGroup.Controls.Add(this.mChannelsList);
            this.mChannelsGroup.Location = new System.Drawing.Point(12, 12);
            this.mChannelsGroup.MinimumSize = new System.Drawing.Size(600, 350);
            this.mChannelsGroup.Name = "mChannelsGroup";
            this.mChannelsGroup.Size = new System.Drawing.Size(700, 400);
            this.mChannelsGroup.TabIndex = 3;
            this.mChannelsGroup.TabStop = false;
            this.mChannelsGroup.Text = "Channels:";
            // 
            // ChannelsDialog
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(724, 479);
            this.Controls.Add(this.mChannelsGroup);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.MinimumSize = new System.Drawing.Size(750, 550);
            this.Name = "ChannelsDialog";
            this.Text = "Select Channels";
            this.mChannelsGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Raises PropertyChanged on every assignment to Selected, even when the value is
        /// unchanged.
        /// </summary>
        public class ChannelsModel : INotifyPropertyChanged
        {
            private bool mSelected;

            public bool Selected { get => mSelected; set { mSelected = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected))); } }

            public event PropertyChangedEventHandler PropertyChanged;

            public string Value { get; set; } = string.Empty;

            public string Literal { get; set; } = string.Empty;
        }
    }
}
