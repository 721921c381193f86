/*
 * A seat pool of one LicenseGroupType within a license, with its seat limit in MaxSeats and the
 * license users assigned to it.
 */
namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    using System.Collections.Generic;

    public class LicenseGroup : Entity
    {
        public LicenseGroupType LicenseGroupType { get; set; }

        public int MaxSeats { get; set; }

        #region Relationships

        public int LicenseId { get; set; }

        public License License { get; set; }

        public virtual ICollection<LicenseUser> LicenseUsers { get; set; }

        #endregion
    }
}
