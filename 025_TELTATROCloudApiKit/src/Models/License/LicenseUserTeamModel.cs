/*
 * Internal view of a license with its keys, company name and activation status plus its teams.
 * Being internal, it is visible only inside this assembly.
 */
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Models.Team;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.License
{
   internal class LicenseUserTeamModel
   {
      public int Id { get; set; }
      
      public string Key { get; set; }

      public string ShortKey { get; set; }

      [System.ComponentModel.DisplayName("Company Name")]
      public string CompanyName { get; set; }

      public LicenseActivationType LicenseActivationStatus { get; set; }

      public ICollection<TeamModel> Teams { get; set; }
   }
}
