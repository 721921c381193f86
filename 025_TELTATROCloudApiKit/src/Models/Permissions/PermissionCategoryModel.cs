namespace TELTATRO.CloudApiKit.Models.Permissions
{
    /// <summary>
    /// A named permission category; permissions point at it by Id.
    /// </summary>
    public class PermissionCategoryModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public int? ParentCategoryId { get; set; }
    }
}
