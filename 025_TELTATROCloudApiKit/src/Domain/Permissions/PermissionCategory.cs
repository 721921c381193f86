/*
 * Named permission category that can nest under a parent through ParentCategoryId, which is null
 * for a category without a parent. Order is a byte, so it holds 0 to 255.
 */
namespace TELTATRO.CloudApiKit.Domain.Permissions
{
    public class PermissionCategory : Entity
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int? ParentCategoryId { get; set; }
        public PermissionCategory ParentCategory { get; set; }
        public byte Order { get; set; }
        public bool Visible { get; set; }
        public bool ShowAsDefault { get; set; }
        public PermissionCategoryLevelType LevelType { get; set; }
        public LicenseGroupType LicenseGroupType { get; set; }
    }
}
