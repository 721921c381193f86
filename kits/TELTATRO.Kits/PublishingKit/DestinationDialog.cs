using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// The host's dialog for one publish destination: the provider's options pane above OK and
    /// Cancel. The destination's settings are the dialog's properties ("attribute_" + setting
    /// name); the credentials of the destination's host come from the password safe below the
    /// credentials registry, and the pane is told whether there are any when the dialog is shown
    /// and after every login.
    /// </summary>
    public partial class DestinationDialog : Dialog, IDestinationDialog
    {
        public const string AttributePrefix = "attribute_";

        private readonly Registry _credentialsRegistry;
        private readonly Button _okButton;
        private readonly Button _cancelButton;

        public DestinationDialog(DestinationProvider provider, Registry credentialsRegistry, string directory)
        {
            Provider = provider;
            _credentialsRegistry = credentialsRegistry;
            Directory = directory;
            Text = provider.Name;

            OptionsControl = (Control)provider.CreateDestinationOptionsControl();
            OptionsControl.Location = new Point(8, 8);
            _okButton = new Button { Name = "_OKButton", Text = SharedStrings.DialogOK, Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            _cancelButton = new Button { Name = "_CancelButton", Text = SharedStrings.DialogCancel, Size = new Size(75, 23), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ClientSize = new Size(OptionsControl.Width + 16, OptionsControl.Height + 48);
            _okButton.Location = new Point(ClientSize.Width - 166, ClientSize.Height - 31);
            _cancelButton.Location = new Point(ClientSize.Width - 83, ClientSize.Height - 31);
            Controls.Add(OptionsControl);
            Controls.Add(_okButton);
            Controls.Add(_cancelButton);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
        }

        public event EventHandler CredentialsChanged;

        public DestinationProvider Provider { get; }

        public Control OptionsControl { get; }

        public string Directory { get; }

        /// <summary>
        /// The destination's host as its provider names it (the sandbox's with IsSandbox).
        /// </summary>
        public string Host => Provider.GetHostName(IsSandbox);

        /// <summary>
        /// One destination setting, e.g. this["DefaultKnowledgeBase"].
        /// </summary>
        public string this[string setting]
        {
            get { return PropertyBag[new DialogPropertyPath(AttributePrefix + setting)]?.ToString(); }
            set { PropertyBag[new DialogPropertyPath(AttributePrefix + setting)] = value; }
        }

        public void GetCredentials(string host, out string user, out string password)
        {
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, _credentialsRegistry);
            safe.Load();
            safe.LookupCredential(host, Directory, out user, out password);
        }

        public bool HasCredentials(string host)
        {
            GetCredentials(host, out var user, out var password);
            return user != null || password != null;
        }

        public void ClearCredentials()
        {
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, _credentialsRegistry);
            safe.Load();
            safe.RemoveCredential(Host, Directory);
            safe.Save();
            CredentialsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lets the provider log the user in; on success the pane learns that credentials are at
        /// hand.
        /// </summary>
        public bool Login()
        {
            bool loggedIn = Provider.Login(this, UA, Directory, _credentialsRegistry, false, BasicLogin);
            if (loggedIn)
            {
                CredentialsChanged?.Invoke(this, EventArgs.Empty);
                UpdateCredentialsState();
            }
            return loggedIn;
        }

        /// <summary>
        /// The destination's settings (the "attribute_" properties) by name, as a transporter's
        /// ApplySettings takes them.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetSettings()
        {
            var settings = new System.Collections.Generic.Dictionary<string, string>();
            foreach (var path in PropertyBag.Paths)
            {
                if (path.Path.StartsWith(AttributePrefix))
                    settings[path.Path.Substring(AttributePrefix.Length)] = Convert.ToString(PropertyBag[path], System.Globalization.CultureInfo.InvariantCulture);
            }
            return settings;
        }

        protected override void OnShown(EventArgs e)
        {
            UpdateCredentialsState();
            base.OnShown(e);
        }

        private void UpdateCredentialsState()
        {
            if (OptionsControl is IDestinationOptionsControl options)
                options.HasCredentials = HasCredentials(Host);
        }
    }
}
