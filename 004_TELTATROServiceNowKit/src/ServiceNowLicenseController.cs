/*
 * Licensing controller for the ServiceNow plug-in, built on a ServiceNow license configuration and
 * shared through one lazily created instance.
 */
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;

namespace TELTATRO.ServiceNowKit
{
    public class ServiceNowLicenseController : PluginLicenseController
    {
        #region Constructors

        public ServiceNowLicenseController()
            : base(new ServiceNowLicenseConfiguration()) { }

        #endregion

        #region Private fields

        private static ServiceNowLicenseController _shared;

        #endregion

        #region Public properties

        /// <summary>
        /// Created on the first read, and the same instance is returned after that.
        /// </summary>
        public static ServiceNowLicenseController Shared
        {
            get
            {
                if (_shared == null)
                {
                    _shared = new ServiceNowLicenseController();
                }
                return _shared;
            }
        }

        #endregion
    }
}
