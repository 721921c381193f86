/*
 * Assigns a role type to a user id, together with a license id that may be null.
 */
using TELTATRO.CloudApiKit.Domain;

namespace TELTATRO.CloudApiKit.Models.Permissions
{
   public class CentralRoleModel
   {
      public string UserId { get; set; }
      public int? LicenseId { get; set; }
      public CentralRoleType Type { get; set; }
   }
}
