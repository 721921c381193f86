/*
 * Scopes a permission category to either a license or a project.
 */
namespace TELTATRO.CloudApiKit.Domain.Permissions
{
    public enum PermissionCategoryLevelType
    {
        LicenseLevel,

        ProjectLevel,
    }
}
