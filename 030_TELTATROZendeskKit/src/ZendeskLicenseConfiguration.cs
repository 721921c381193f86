using TELTATRO.LicensingKit;

namespace TELTATRO.ZendeskKit
{
    /// <summary>
    /// What the Zendesk destination's licence is for.
    /// </summary>
    public class ZendeskLicenseConfiguration : PluginLicenseConfiguration
    {
        public ZendeskLicenseConfiguration() : base("zendesk")
        {
        }
    }
}
