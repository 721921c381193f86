/*
 * Represents a user's membership in a license, with a status, home dashboard settings and lists of
 * bookmarked projects and report tile projects.
 */
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.Project;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseUserModel
   {
      public int Id { get; set; }

      public UserModel User { get; set; }

      public LicenseUserStatus Status { get; set; }

      public string HomeDashBoardSettings { get; set; }
      public IList<LicenseUserProjectBookmarkModel> ProjectsBookmarks { get; set; }
      public IList<LicenseUserProjectReportTilesModel> ReportTileProjects { get; set; }

      /// <summary>
      /// Any status other than Invite counts as active; IsDeleted is not consulted, so a deleted
      /// member can still report true.
      /// </summary>
      public bool IsActive => Status != LicenseUserStatus.Invite;

      public bool IsDeleted { get; set; }
   }
}
