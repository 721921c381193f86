/*
 * A login form bound to a Publisher set as LoginProvider. The constructor lays out the fields,
 * OnDialogInit fills them from the publisher, OnValidateInput refuses a blank server, and
 * OnAcceptInput writes host, user and password back to it. With PersistCredentials it also stores
 * them in the safe. LoginProvider must be set before OK is accepted, since OnAcceptInput uses it
 * without a null check.
 */
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// Asks for the user name and password of a destination's server (and the server, when
    /// AllowServerChange) and hands them to the LoginProvider on OK; with PersistCredentials it
    /// also keeps them in the password safe (RegistryFolder below PasswordRegistryRoot).
    /// </summary>
    public class LoginDialog : Dialog
    {
        private readonly TextBox _server = new TextBox { Name = "_ServerText", Width = 240 };
        private readonly TextBox _user = new TextBox { Name = "_UsernameText", Width = 240 };
        /// <summary>
        /// Masks the typed password with the system's password character.
        /// </summary>
        private readonly TextBox _password = new TextBox { Name = "_PasswordText", Width = 240, UseSystemPasswordChar = true };

        public LoginDialog()
        {
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            // The two-column table places each label left of its box, in the order server, user
            // name, password.
            foreach (var (label, box) in new[] { ("Server:", _server), ("User name:", _user), ("Password:", _password) })
            {
                fields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                fields.Controls.Add(box);
            }
            ClientSize = new Size(360, 150);
            LayOutWithButtons(fields, SharedStrings.DialogOK, SharedStrings.DialogCancel);
            // With no DialogResult on OK, a click does not close the form by itself; closing is
            // left to the Dialog's own accept handling.
            AcceptButton.DialogResult = DialogResult.None;
            Text = "Login";
        }

        public string RegistryFolder { get; set; }

        public Registry PasswordRegistryRoot { get; set; }

        public Publisher LoginProvider { get; set; }

        public bool DisplayAnonymousLogin { get; set; }

        public bool PersistCredentials { get; set; } = true;

        /// <summary>
        /// The dialog's title in place of "Login".
        /// </summary>
        public string AlternateTitle { get; set; }

        public bool AllowServerChange { get; set; }

        protected override void OnDialogInit(System.EventArgs e)
        {
            base.OnDialogInit(e);
            if (!string.IsNullOrEmpty(AlternateTitle))
                Text = AlternateTitle;
            _server.Text = LoginProvider?.Host ?? string.Empty;
            // The server box always shows the publisher's host but can only be edited when
            // AllowServerChange is set.
            _server.Enabled = AllowServerChange;
            _user.Text = LoginProvider?.User ?? string.Empty;
        }

        protected override void OnValidateInput(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidateInput(e);
            // Skipped when the base check already cancelled, so only one error is reported.
            if (!e.Cancel && string.IsNullOrWhiteSpace(_server.Text))
            {
                UA.ReportException(string.Format(SharedStrings.MustNotBeEmpty, "Server"));
                e.Cancel = true;
            }
        }

        protected override void OnAcceptInput(System.EventArgs e)
        {
            base.OnAcceptInput(e);
            // Only the host is trimmed, so stray spaces do not reach the safe's key; user name and
            // password are kept exactly as typed.
            LoginProvider.Host = _server.Text.Trim();
            LoginProvider.User = _user.Text;
            LoginProvider.Password = _password.Text;
            if (PersistCredentials)
            {
                // Without a RegistryFolder, the safe's default "Passwords" folder below
                // PasswordRegistryRoot is used.
                var safe = new PasswordSafe(RegistryFolder ?? Publisher.SafeRegistryFolder, PasswordRegistryRoot);
                safe.Load();
                safe.AddCredential(LoginProvider.Host, LoginProvider.Directory, LoginProvider.User, LoginProvider.Password);
                safe.Save();
            }
        }
    }
}
