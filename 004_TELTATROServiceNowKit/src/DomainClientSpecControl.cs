using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.PublishingKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.LicensingKit;

namespace TELTATRO.ServiceNowKit
{
    public partial class DomainClientSpecControl : DialogPanel
    {
        #region Public properties
        /// <summary>
        /// The remote domain.
        /// </summary>
        public string Domain => _DomainSpec.Text;

        /// <summary>
        /// The client ID for the domain.
        /// </summary>
        public string ClientID => _ClientID.Text;

        /// <summary>
        /// The client secret for the domain.
        /// </summary>
        public string ClientSecret => _ClientSecret.Text;

        /// <summary>
        /// The domain that should selected by default.
        /// </summary>
        public string DefaultDomain
        { get; set; }
        #endregion

        /// <summary>
        /// What follows the instance name in its host name; a setting, so that an instance can be
        /// reached elsewhere (e.g. ":8443" for one on localhost:8443).
        /// </summary>
        public static string InstanceHostSuffix { get; set; } = ".service-now.com";

        /// <summary>
        /// The registry key for ServiceNow domains and client info.
        /// </summary>
        protected static string ServiceNowKey => "ServiceNow";

        /// <summary>
        /// The client ID attribute key.
        /// </summary>
        protected static string ServiceNowClientKey => "ClientID";

        /// <summary>
        /// The client secret attribute key.
        /// </summary>
        protected static string ServiceNowSecretKey => "ClientSecret";

        /// <summary>
        /// Initialize control.
        /// </summary>
        public DomainClientSpecControl()
        {
            InitializeComponent();
            InitLocalizedStrings();
        }

        /// <summary>
        /// Initialize local strings.
        /// </summary>
        public void InitLocalizedStrings()
        {
            label1.Text = S.Get(7, "Instance:"); // $NON-NLS-1$
            label2.Text = S.Get(8, ".service-now.com"); // $NON-NLS-1$
            groupBox1.Text = S.Get(9, "Client specification"); // $NON-NLS-1$
            _ClientSecretLabel.Text = S.Get(10, "Client secret:"); // $NON-NLS-1$
            _ClientIDLabel.Text = S.Get(11, "Client ID:"); // $NON-NLS-1$
            label3.Text = S.Get(12, "https://"); // $NON-NLS-1$

            Text = S.Get(111, "OAuth Client Specification"); // $NON-NLS-1$
        }

        /// <summary>
        /// Initialize OAuth data entry panel.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnDialogInit(EventArgs e)
        {
            LoadDomains();
            // SelectionChangeCommitted fires only when the user picks an item, not when SetControl
            // below sets the text. That is why the initial load of client info is done explicitly
            // further down.
            _DomainSpec.SelectionChangeCommitted += (o, ea) => LoadClientInfo();

            string quickhelpText = S.Get(1, "You can obtain the client ID and secret when you create an OAuth API endpoint for external clients in ServiceNow®. For more information, click the Help icon."); // $NON-NLS-1$
            QuickHelpFlatButton clientIDQH = Dialog.CreateQuickHelpButton(_ClientIDLabel, AnchorStyles.Right, null);
            clientIDQH.HelpText = quickhelpText;
            clientIDQH.HelpSystemCSHID = "ServiceNow_Client_ID"; // $NON-NLS-1$
            QuickHelpFlatButton clientSecretQH = Dialog.CreateQuickHelpButton(_ClientSecretLabel, AnchorStyles.Right, null);
            clientSecretQH.HelpText = quickhelpText;
            clientSecretQH.HelpSystemCSHID = "ServiceNow_Client_Secret";
            // DefaultDomain wins unless it is empty or the placeholder "subdomain". Otherwise the
            // first saved domain is used, or empty when none is saved. For example, DefaultDomain
            // "subdomain" with saved domains acme and beta gives "acme".
            String domain = ((!string.IsNullOrEmpty(DefaultDomain)) && (DefaultDomain != "subdomain")) ? DefaultDomain : 
                (_DomainSpec.Items.Count > 0) ? _DomainSpec.Items[0].ToString() : string.Empty;
            Dialog.SetControl(_DomainSpec, domain);

            DialogItem domainSelectedItem = null;

            // the domain to select may not be on the list. In such a case we do not want to do anything
            foreach (Object item in _DomainSpec.Items)
            {
                // Only DialogItem entries are compared, and they are compared by Value rather than
                // by display text.
                DialogItem domainItem = item as DialogItem;
                if ((domainItem != null) && (domainItem.Value.Equals(domain)))
                {
                    domainSelectedItem = domainItem;
                    break;
                }
            }

            // Client info is loaded only for a domain found among the saved items. A default
            // domain that is not on the list leaves the ID and secret fields as they are.
            if ((!string.IsNullOrEmpty(domain)) && (domainSelectedItem != null))
            {
                LoadClientInfo();
            }
            base.OnDialogInit(e);
        }

        /// <summary>
        /// All fields are required.
        /// </summary>
        /// <returns>Validation status</returns>
        public bool ValidateInput()
        {
            // This runs the same checks as the OK button for callers outside the dialog flow. It
            // returns true only when no check cancelled.
            CancelEventArgs e = new CancelEventArgs();
            OnValidateInput(e);
            return (!e.Cancel);
        }

        /// <summary>
        /// After initializing the dialog and when the user clicks
        /// the OK button, validate all input fields. All fields are
        /// required and must not be empty.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnValidateInput(CancelEventArgs e)
        {
            // Each check stops at its first failure, so the user sees one message per attempt.
            if (!ValidateNonEmpty(_DomainSpec, S.Get(2, "Domain"))) // $NON-NLS-1$
            {
                e.Cancel = true;
                return;
            }

            // The probe runs only after the domain is known to be non-empty, so it never checks
            // the suffix alone. For example, "acme" is checked as "acme.service-now.com".
            // It runs before the client fields are checked, so an unreachable instance is reported
            // first.
            if (!NetworkHelpers.IsHostAvailable(Domain + InstanceHostSuffix))
            {
                e.Cancel = true;
                Dialog.UA.ReportException(S.Get(3, "The instance you entered does not exist or is unavailable."/* $NON-NLS-1$ */), S.Get(4, "Invalid instance" /* $NON-NLS-1$ */));
                return;
            }

            if (!ValidateNonEmpty(_ClientID, S.Get(5, "Client ID"))) // $NON-NLS-1$
            {
                e.Cancel = true;
                return;
            }

            if (!ValidateNonEmpty(_ClientSecret, S.Get(6, "Client Secret"))) // $NON-NLS-1$
            {
                e.Cancel = true;
                return;
            }

            base.OnValidateInput(e);
        }

        /// <summary>
        /// Save the domains and the client info of the selected
        /// domain when the user clicks the OK button.
        /// </summary>
        /// <param name="e">Event arguments</param>
        public void OnAcceptInput(EventArgs e)
        {
            SaveDomains();
            SaveClientInfo();
        }

        private static Registry CreateDomainsRegistry()
        {
            return new Registry(Registry.SharedTorbeTra, "Destinations/Domains");
        }

        private static Registry CreateServiceNowDomainRegistry(string domain)
        {
            // Per-instance data sits under the same ServiceNow path as the domain list, for
            // example "Destinations/Domains/ServiceNow/acme".
            return new Registry(Registry.SharedTorbeTra, "Destinations/Domains/" + ServiceNowKey + "/" + domain);
        }

        /// <summary>
        /// Load the user-defined domains from the shared registry.
        /// </summary>
        public void LoadDomains()
        {
            using (Registry reg = CreateDomainsRegistry())
            {
                StringList domains = reg.GetStringList(ServiceNowKey);
                Dialog.AddList(_DomainSpec, domains, true);
            }
        }

        /// <summary>
        /// Save the user-defined domains in the shared registry.
        /// </summary>
        public void SaveDomains()
        {
            using (Registry reg = CreateDomainsRegistry())
            {
                StringList domains = Dialog.GetList(_DomainSpec);

                // A typed domain not yet in the list is appended once, and empty text is never
                // added. The whole list then replaces the saved one.
                if ((!String.IsNullOrEmpty(_DomainSpec.Text)) && (!domains.Contains(_DomainSpec.Text)))
                     domains.Add(_DomainSpec.Text);

                reg.SetList(ServiceNowKey, domains);
            }
        }

        /// <summary>
        /// Load the client ID and secret for the domain from the registry.
        /// </summary>
        protected void LoadClientInfo()
        {
            // A selected item's Value is the registry key. Typed text is used only when nothing is
            // selected.
            string specText = (_DomainSpec.SelectedItem != null) ? (_DomainSpec.SelectedItem as DialogItem).Value.ToString() : _DomainSpec.Text;
            Trace.WriteLine("Domain spec is " + specText);
            using (Registry reg = CreateServiceNowDomainRegistry(specText))
            {
                _ClientID.Text = reg.GetAttributeString(ServiceNowClientKey);
                _ClientSecret.Text = reg.GetAttributeString(ServiceNowSecretKey);
                Trace.WriteLine("Info is " + _ClientID.Text);
            }
        }


        /// <summary>
        /// Save the client ID and secret for the selected domain to the registry.
        /// </summary>
        public void SaveClientInfo()
        {
            // Client info is stored under the combo text, which must match the key that
            // LoadClientInfo and GetClientID later build.
            using (Registry reg = CreateServiceNowDomainRegistry(_DomainSpec.Text))
            {
                reg.SetAttribute(ServiceNowClientKey, _ClientID.Text);
                reg.SetAttribute(ServiceNowSecretKey, _ClientSecret.Text);
            }
        }

        /// <summary>
        /// Get the client ID for a domain from the registry.
        /// </summary>
        /// <param name="host">The domain URL</param>
        /// <returns>The client ID</returns>
        public static string GetClientID(IUrl host)
        {
            // The instance name is the host up to its first dot (or port colon), so
            // "acme.service-now.com" gives "acme". This matches the key that SaveClientInfo writes.
            using (Registry reg = CreateServiceNowDomainRegistry(host.Host.Split('.', ':')[0]))
            {
                return reg.GetAttributeString(ServiceNowClientKey);
            }
        }

        /// <summary>
        /// Get the client secret for a domain from the registry.
        /// </summary>
        /// <param name="host">The domain URL</param>
        /// <returns>The client secret</returns>
        public static string GetClientSecret(IUrl host)
        {
            using (Registry reg = CreateServiceNowDomainRegistry(host.Host.Split('.', ':')[0]))
            {
                return reg.GetAttributeString(ServiceNowSecretKey);
            }
        }
    }
}
