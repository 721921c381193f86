using TELTATRO.LicensingKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// What the ServiceNow destination's licence is for.
    /// </summary>
    public class ServiceNowLicenseConfiguration : PluginLicenseConfiguration
    {
        public ServiceNowLicenseConfiguration() : base("servicenow")
        {
        }
    }
}
