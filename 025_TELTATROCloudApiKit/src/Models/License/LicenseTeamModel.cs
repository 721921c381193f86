/*
 * Presents a license's key, company name, activation status and source control group id together
 * with the teams under it.
 */
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Models.Team;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseTeamModel
   {
      public int Id { get; set; }
      
      public string Key { get; set; }
      
      /// <summary>
      /// DisplayName gives UI and validation code the label "Company Name" in place of the property
      /// name.
      /// </summary>
      [System.ComponentModel.DisplayName("Company Name")]
      public string CompanyName { get; set; }

      public LicenseActivationType LicenseActivationStatus { get; set; }
      
      public int SourceControlGroupId { get; set; }

      public ICollection<TeamModel> Teams { get; set; }
   }
}
