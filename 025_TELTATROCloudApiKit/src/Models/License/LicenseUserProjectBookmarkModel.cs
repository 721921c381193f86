/*
 * Links a license user to one bookmarked project, held both by id and as a full model.
 */
using TELTATRO.CloudApiKit.Models.Project;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseUserProjectBookmarkModel
   {
      public int ProjectId { get; set; }
      public ProjectModel Project { get; set; }
   }
}
