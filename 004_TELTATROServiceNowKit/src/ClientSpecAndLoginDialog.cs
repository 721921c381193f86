/*
 * Runs a two-page wizard that first collects an OAuth client specification and then login
 * credentials. Its properties forward to the two child controls, and DefaultDomain can also be
 * set. The Next and Previous handlers switch which page and buttons are visible. SetUIState then
 * matches the group box caption and the Enter-key button to the page that is showing. On
 * acceptance, the client-spec control gets its own accept call before the base dialog finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using TELTATRO.AppKit;

namespace TELTATRO.ServiceNowKit
{
	public class ClientSpecAndLoginDialog : Dialog
	{
		public ClientSpecAndLoginDialog()
		{
			InitializeComponent();

			HelpSystemCSHID = "Authentication_Information_Dialog";
		}

		public string Username
		{
			get { return _LoginSpecControl.Username; }
		}

		public string Password
		{
			get { return _LoginSpecControl.Password; }
		}

		public string Domain
		{
			get { return _DomainClientSpecControl.Domain; }
		}

		public string ClientID
		{
			get { return _DomainClientSpecControl.ClientID; }
		}

		public string ClientSecret
		{
			get { return _DomainClientSpecControl.ClientSecret; }
		}

		public string DefaultDomain
		{
			get { return _DomainClientSpecControl.DefaultDomain; }

			set { _DomainClientSpecControl.DefaultDomain = value; }
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();

			_PreviousButton.Text = S.Get(49, "Previous");
			_NextButton.Text = S.Get(50, "Next");
			_OKButton.Text = S.Get(51, "Finish");
			_CancelButton.Text = SharedStrings.DialogCancel;
			_ContextBox.Text = S.Get(52, "Context");
			Text = S.Get(53, "Authentication Information");
			_DomainClientSpecControl.Text = S.Get(113, "OAuth Client Specification");
			_LoginSpecControl.Text = S.Get(114, "Login Information");
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
			// Next advances only when the client spec validates. The result sets the visibility of
			// Previous, the login page and Finish, and its negation sets that of the client-spec
			// page and Next, so a failed check leaves the first page in place.
			_NextButton.Click +=
				delegate
				{
					_PreviousButton.Visible = _LoginSpecControl.Visible = _DomainClientSpecControl.ValidateInput();
					_OKButton.Visible = _PreviousButton.Visible;
					_DomainClientSpecControl.Visible = ! _OKButton.Visible;
					_NextButton.Visible = _DomainClientSpecControl.Visible;
					SetUIState();
				};
			_PreviousButton.Click +=
				delegate
				{
					// Going back needs no validation and always restores the first page.
					_NextButton.Visible = _DomainClientSpecControl.Visible = true;
					_LoginSpecControl.Visible = ! _NextButton.Visible;
					_PreviousButton.Visible = _OKButton.Visible = _LoginSpecControl.Visible;
					SetUIState();
				};

			// Start on the first page. Finish sits at the same spot as Next, so only one of them
			// should be visible at a time.
			_OKButton.Visible = false;
			_PreviousButton.Visible = false;
			_LoginSpecControl.Visible = false;
			_ContextBox.Text = _DomainClientSpecControl.Text.ToString();
		}

		protected override void OnAcceptInput(EventArgs e)
		{
			_DomainClientSpecControl.OnAcceptInput(e);
			base.OnAcceptInput(e);
		}

		private void SetUIState()
		{
			if (_NextButton.Visible)
			{
				_ContextBox.Text = _DomainClientSpecControl.Text;
				// Clearing AcceptButton keeps Enter from finishing the dialog while the first page
				// is showing.
				AcceptButton = null;
				return;
			}

			_ContextBox.Text = _LoginSpecControl.Text;
			AcceptButton = _OKButton;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	#region  Windows Form Designer generated code 

		private IContainer components = null;

		private Button   _PreviousButton;
		private Button   _NextButton;
		private Button   _OKButton;
		private Button   _CancelButton;
		private DomainClientSpecControl _DomainClientSpecControl;
		private LoginSpecControl _LoginSpecControl;
		private GroupBox _ContextBox;

		private void InitializeComponent()
		{
			_PreviousButton = new Button();
			_NextButton = new Button();
			_OKButton = new Button();
			_CancelButton = new Button();
			_ContextBox = new GroupBox();
			_DomainClientSpecControl = new DomainClientSpecControl();
			_LoginSpecControl = new LoginSpecControl();
			SuspendLayout();
			// 
			// _PreviousButton
			// 
			_PreviousButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_PreviousButton.Location = new System.Drawing.Point(268, 227);
			_PreviousButton.Name = "_PreviousButton";
			_PreviousButton.Size = new System.Drawing.Size(75, 23);
			_PreviousButton.TabIndex = 0;
			_PreviousButton.Text = "Previous";
			_PreviousButton.UseVisualStyleBackColor = true;
			// 
			// _NextButton
			// 
			_NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_NextButton.Location = new System.Drawing.Point(349, 227);
			_NextButton.Name = "_NextButton";
			_NextButton.Size = new System.Drawing.Size(75, 23);
			_NextButton.TabIndex = 1;
			_NextButton.Text = "Next";
			_NextButton.UseVisualStyleBackColor = true;
			// 
			// _OKButton
			// 
			_OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_OKButton.Location = new System.Drawing.Point(349, 227);
			_OKButton.Name = "_OKButton";
			_OKButton.Size = new System.Drawing.Size(75, 23);
			_OKButton.TabIndex = 2;
			_OKButton.Text = "Finish";
			_OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			_CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_CancelButton.DialogResult = DialogResult.Cancel;
			_CancelButton.Location = new System.Drawing.Point(430, 227);
			_CancelButton.Name = "_CancelButton";
			_CancelButton.Size = new System.Drawing.Size(75, 23);
			_CancelButton.TabIndex = 3;
			_CancelButton.Text = "Cancel";
			_CancelButton.UseVisualStyleBackColor = true;
			// 
			// _ContextBox
			// 
			_ContextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_ContextBox.Location = new System.Drawing.Point(12, 9);
			_ContextBox.Name = "_ContextBox";
			_ContextBox.Size = new System.Drawing.Size(493, 212);
			_ContextBox.TabIndex = 6;
			_ContextBox.TabStop = false;
			_ContextBox.Text = "Context";
			// 
			// _DomainClientSpecControl
			// 
			_DomainClientSpecControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_DomainClientSpecControl.DefaultDomain = null;
			_DomainClientSpecControl.Location = new System.Drawing.Point(15, 25);
			_DomainClientSpecControl.Margin = new Padding(0);
			_DomainClientSpecControl.MinimumSize = new System.Drawing.Size(407, 187);
			_DomainClientSpecControl.Name = "_DomainClientSpecControl";
			_DomainClientSpecControl.Size = new System.Drawing.Size(487, 190);
			_DomainClientSpecControl.TabIndex = 4;
			_DomainClientSpecControl.Text = "OAuth Client Specification";
			// 
			// _LoginSpecControl
			// 
			_LoginSpecControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_LoginSpecControl.Location = new System.Drawing.Point(27, 27);
			_LoginSpecControl.Name = "_LoginSpecControl";
			_LoginSpecControl.Size = new System.Drawing.Size(462, 190);
			_LoginSpecControl.TabIndex = 5;
			_LoginSpecControl.Text = "Login Information";
			// 
			// ClientSpecAndLoginDialog
			// 
			CancelButton = _CancelButton;
			ClientSize = new System.Drawing.Size(517, 262);
			Controls.Add(_DomainClientSpecControl);
			Controls.Add(_LoginSpecControl);
			Controls.Add(_CancelButton);
			Controls.Add(_OKButton);
			Controls.Add(_NextButton);
			Controls.Add(_PreviousButton);
			Controls.Add(_ContextBox);
			MinimumSize = new System.Drawing.Size(533, 301);
			Name = "ClientSpecAndLoginDialog";
			Text = "Authentication Information";
			ResumeLayout(false);
		}
	#endregion
	}
}
