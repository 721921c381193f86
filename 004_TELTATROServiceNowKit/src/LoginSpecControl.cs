using System;
using System.ComponentModel;
using System.Windows.Forms;

using TELTATRO.AppKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// The LoginSpecControl provides the user with a GUI
    /// that allows entering a login and password profile.
    /// </summary>
    public partial class LoginSpecControl : DialogPanel
    {
        /// <summary>
        /// Initialize control.
        /// </summary>
        public LoginSpecControl()
        {
            InitializeComponent();
            InitLocalizedStrings();
        }

        /// <summary>
        /// Initialize local strings.
        /// </summary>
        public void InitLocalizedStrings()
        {
            label1.Text = S.Get(15, "User name:"); // $NON-NLS-1$
            label2.Text = S.Get(16, "Password:"); // $NON-NLS-1$
            mRequiredPerms.Text = S.Get(17, "Required permissions:");    // $NON-NLS-1$
           
            Text = S.Get(112, "Login Information");  // $NON-NLS-1$
        }

		/// <summary>
		/// Give the focus to the text box that
		/// makes the most sense.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnDialogInit(EventArgs e)
		{
			this.VisibleChanged += (o, ea) =>
			{
					// The handler stays attached, so focus returns to the user name every time the
					// panel is shown again, not only the first time.
					if (Visible)
                    {
                        // we use VisibleChanged as the panel is
                        // not visible yet during OnDialogInit.
                        _UsernameText.Focus();
                    }
			};

            // The help button is placed relative to the permissions label, so moving that label
            // moves the button too.
            QuickHelpFlatButton requiredPermsQH = CreateQuickHelpButton(mRequiredPerms, AnchorStyles.Bottom, null);
            requiredPermsQH.HelpText = "To publish you must have the necessary permissions. For more details, click the Help icon.";
            requiredPermsQH.HelpSystemCSHID = "ServiceNow_Login";

			base.OnDialogInit(e);
		}

        /// <summary>
        /// All fields are required.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnValidateInput(CancelEventArgs e)
        {
            // The user name is checked before the password, and the first failure stops
            // validation, so only one message appears at a time.
            if (!ValidateNonEmpty(_UsernameText, S.Get(13, "User name"))) // $NON-NLS-1$
            {
                e.Cancel = true;
                return;
            }
            if (!ValidateNonEmpty(_PasswordText, S.Get(14, "Password"))) // $NON-NLS-1$
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Entered username.
        /// </summary>
        public string Username => _UsernameText.Text;

        /// <summary>
        /// Entered password.
        /// </summary>
        public string Password => _PasswordText.Text;
    }
}
