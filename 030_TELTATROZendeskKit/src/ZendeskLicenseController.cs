/*
 * Supplies a licence controller built on ZendeskLicenseConfiguration. Shared creates one instance
 * lazily on first access, though the public constructor still allows more instances.
 */
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;

namespace TELTATRO.ZendeskKit
{
    public class ZendeskLicenseController : PluginLicenseController  
    {
        private static ZendeskLicenseController _shared;
        public static ZendeskLicenseController Shared => _shared ?? (_shared = new ZendeskLicenseController());
        public ZendeskLicenseController() : base(new ZendeskLicenseConfiguration())
        {
            
        }
        
    }
}
