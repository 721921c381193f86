/*
 * Represents a license as returned with a user's data, with two converters that copy subsets of
 * its fields into new LicenseModel and LicenseSimpleModel objects. Neither converter copies
 * Avatar, LicenseUsers, IsDeleted, RenewalDate or the password and access limits.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Models.License;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.Identity
{
    public class CentralLicense
    {
        public int Id { get; set; }

        public string Key { get; set; }

        public string ShortKey { get; set; }

        /// <summary>
        /// Kept as a string, not a DateTime, so nothing here parses or checks its format.
        /// </summary>
        public string RenewalDate { get; set; }

        public int? RequirePasswordChangeAfterDays { get; set; }

        public int? MaxFailedAccessAttempts { get; set; }

        public int? MaxIdleTimeMinutes { get; set; }

        public string CompanyName { get; set; }

        public string VanityBaseUrl { get; set; }

        public string KeyLabel { get; set; }

        public LicenseType LicenseType { get; set; }

        public LicenseActivationType LicenseActivationStatus { get; set; }

        public bool IsAutoRenew { get; set; }

        public int? AutoRenewMonths { get; set; }

        public bool IsDeleted { get; set; }

        public CentralAvatarModel Avatar { get; set; }

        public IList<LicenseUserStoreModel> LicenseUsers { get; set; }

        /// <summary>
        /// Copies only Id, Key, ShortKey, KeyLabel and activation status; every other LicenseModel
        /// member keeps whatever that class sets by default.
        /// </summary>
        public LicenseModel ToLicenseModel()
        {
            var result = new LicenseModel()
            {
                Id = Id,
                Key = Key,
                ShortKey = ShortKey,
                KeyLabel = KeyLabel,
                LicenseActivationStatus = LicenseActivationStatus,
            };

            return result;
        }

        /// <summary>
        /// Adds company name, vanity URL, license type and the auto-renew settings to what
        /// ToLicenseModel copies; each call builds a new object.
        /// </summary>
        public LicenseSimpleModel ToLicenseSimpleModel()
        {
            var result = new LicenseSimpleModel()
            {
                Id = Id,
                Key = Key,
                ShortKey = ShortKey,
                CompanyName = CompanyName,
                VanityBaseUrl = VanityBaseUrl,
                KeyLabel = KeyLabel,
                LicenseType = LicenseType,
                LicenseActivationStatus = LicenseActivationStatus,

                IsAutoRenew = IsAutoRenew,
                AutoRenewMonths = AutoRenewMonths,
            };

            return result;
        }
    }
}
