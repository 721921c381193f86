/*
 * Describes a license group: its group type, the license it sits under (id, keys and company
 * name), a seat limit and the license users in the group.
 */
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Models.Identity;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseGroupModel
   {
      public int Id { get; set; }

      public LicenseGroupType LicenseGroupType { get; set; }

      /// <summary>
      /// True only for the Admin group type; every other type yields false.
      /// </summary>
      public bool IsProjectAdmin => LicenseGroupType == LicenseGroupType.Admin;

      public int LicenseId { get; set; }

      public string LicenseKey { get; set; }

      public string LicenseShortKey { get; set; }

      public string LicenseCompanyName { get; set; }

      public int MaxSeats { get; set; }

      public ICollection<LicenseUserModel> LicenseUsers { get; set; }
   }
}
