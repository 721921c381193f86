/*
 * Bundles a user with a current license and a list of licenses; CurrentLicense is its own
 * reference, not an index into Licenses.
 */
using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Identity
{
    public class CentralMyDataModel
    {
        public CentralUser User { get; set; }

        public CentralLicense CurrentLicense { get; set; }

        public List<CentralLicense> Licenses { get; set; }
    }
}
