/*
 * Identifies one permission and the id of the category it belongs to.
 */
namespace TELTATRO.CloudApiKit.Models.Permissions
{
   public class PermissionModel
   {
      public int Id { get; set; }

      public int PermissionCategoryId { get; set; }
   }
}
