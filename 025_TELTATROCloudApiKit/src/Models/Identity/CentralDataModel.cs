/*
 * Pairs one license user's store record with the central license that user belongs to.
 */
using TELTATRO.CloudApiKit.Models.License;

namespace TELTATRO.CloudApiKit.Models.Identity
{
   public class CentralDataModel
   {
      public LicenseUserStoreModel LicenseUser { get; set; }
      public CentralLicense License { get; set; }
   }
}
