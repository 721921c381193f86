/*
 * Stored form of a license user: it keeps the license id, a CentralUser record, status, a seat
 * type number and the user's dashboard, bookmark and report tile data.
 */
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Models.Identity;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseUserStoreModel
   {
      public int Id { get; set; }

      public int LicenseId { get; set; }

      public CentralUser User { get; set; }

      public LicenseUserStatus Status { get; set; }

      /// <summary>
      /// As in LicenseUserModel, only Invite makes this false; IsDeleted plays no part.
      /// </summary>
      public bool IsActive => Status != LicenseUserStatus.Invite;

      /// <summary>
      /// Computed on each read from Status through GetDescription, so it is never set directly.
      /// </summary>
      public string StatusDisplayName => Status.GetDescription();

      public string HomeDashBoardSettings { get; set; }

      public bool IsDeleted { get; set; }

      public int SeatType { get; set; }
      public IList<LicenseUserProjectBookmarkModel> ProjectsBookmarks { get; set; }
      public IList<LicenseUserProjectReportTilesModel> ReportTileProjects { get; set; }
   }
}
