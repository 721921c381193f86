/*
 * Names one project, by id and as a full model, that appears in a user's report tiles.
 */
using TELTATRO.CloudApiKit.Models.Project;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseUserProjectReportTilesModel
   {
      public int ProjectId { get; set; }

      public ProjectModel Project { get; set; }
   }
}
