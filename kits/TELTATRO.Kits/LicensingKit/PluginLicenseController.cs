using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.LicensingKit
{
    /// <summary>
    /// What a plug-in's licence is for: the feature the licence has to name.
    /// </summary>
    public class PluginLicenseConfiguration
    {
        public PluginLicenseConfiguration(string featureId)
        {
            FeatureId = featureId;
        }

        public string FeatureId { get; }
    }

    /// <summary>
    /// The licence state of a plug-in. This build carries no licence activation (no key can be
    /// obtained or verified), so no feature is ever licensed and every plug-in runs in its trial;
    /// the plug-ins' own trial rules (e.g. only the first topics are published) apply.
    /// </summary>
    public class PluginLicenseController : IPluginLicenseController
    {
        public PluginLicenseController(PluginLicenseConfiguration configuration)
        {
            Configuration = configuration;
        }

        public PluginLicenseConfiguration Configuration { get; }

        /// <summary>
        /// Whether an activated licence names the configured feature: never in this build.
        /// </summary>
        public bool IsLicensed => false;

        public bool InTrial => !IsLicensed;
    }
}
