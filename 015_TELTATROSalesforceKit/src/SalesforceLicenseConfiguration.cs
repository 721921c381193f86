using TELTATRO.LicensingKit;

namespace TELTATRO.SalesforceKit
{
    /// <summary>
    /// What the Salesforce destination's licence is for (the feature the older controller,
    /// SalesforceLicenseController.cs, names).
    /// </summary>
    public class SalesforceLicenseConfiguration : PluginLicenseConfiguration
    {
        public SalesforceLicenseConfiguration() : base("salesforce")
        {
        }
    }
}
