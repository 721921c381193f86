/*
 * Grants one user one permission category. The nullable LicenseId and ProjectId narrow where the
 * grant applies, and PermissionCategoryId is always required.
 */
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.Projects;

namespace TELTATRO.CloudApiKit.Domain.Permissions
{
    public class Permission : Entity
    {
        public string UserId { get; set; }
        public Identity.User User { get; set; }
        public int? LicenseId { get; set; }
        public License License { get; set; }
        public int? ProjectId { get; set; }
        public Project Project { get; set; }
        public int PermissionCategoryId { get; set; }
        public PermissionCategory PermissionCategory { get; set; }
    }
}
