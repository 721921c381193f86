/*
 * Defines two project views. ListProjectModel holds a project's identity, appearance, vanity
 * settings, license and status. It adds stored statistics, the latest build, the latest published
 * build, the latest activity notification, linked teams and users, and an optional access flag.
 * ProjectDashboardModel keeps the same project fields and team and user links, but drops the
 * statistics, builds, activity and access flag.
 */
using TELTATRO.CloudApiKit.Domain.Projects;
using TELTATRO.CloudApiKit.Models.Build;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.Notifications;
using TELTATRO.CloudApiKit.Models.Team;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ListProjectModel
   {
      public int Id { get; set; }
      
      public string Name { get; set; }
      
      public string Initials { get; set; }
      
      public string Description { get; set; }
      
      public string AvatarUrl { get; set; }
      
      public string Color { get; set; }
      
      public string VanityContainerName { get; set; }
      
      public string VanityDomain { get; set; }
      
      /// <summary>
      /// Null when the project has no source control project id.
      /// </summary>
      public int? SourceControlProjectId { get; set; }
      
      public int LicenseId { get; set; }
      
      public bool IsDeleted { get; set; }
      
      public ProjectStatus Status { get; set; }

      /// <summary>
      /// StatusDisplay is a separate settable string; nothing here keeps it in step with Status, so
      /// whoever fills one should fill the other.
      /// </summary>
      public string StatusDisplay { get; set; }
      
      public ProjectInfoModel ProjectInfo { get; set; }
      
      public ProjectDashboardBuildModel LastBuild { get; set; }
      
      public LiveBuildModel LastPublishedBuild { get; set; }
      
      public NotificationModel LastActivity { get; set; }
      
      public ICollection<ProjectSimplifiedTeamModel> ProjectTeams { get; set; }
      
      public ICollection<ProjectSimplifiedUserModel> ProjectUsers { get; set; }
      
      /// <summary>
      /// Nullable: besides true and false it may be left null, which readers must handle.
      /// </summary>
      public bool? UserHasAccess { get; set; }
   }

   public class ProjectDashboardModel
   {
      public int Id { get; set; }
      
      public string Name { get; set; }
      
      public string Description { get; set; }
      
      public string AvatarUrl { get; set; }
      
      public string Color { get; set; }
      
      public string Initials { get; set; }
      
      public string VanityContainerName { get; set; }
      
      public string VanityDomain { get; set; }
      
      public int? SourceControlProjectId { get; set; }
      
      public int LicenseId { get; set; }
      
      public bool IsDeleted { get; set; }
      
      public ProjectStatus Status { get; set; }

      /// <summary>
      /// As in ListProjectModel, this text is set on its own and is not derived from Status.
      /// </summary>
      public string StatusDisplay { get; set; }
      
      public ICollection<ProjectSimplifiedTeamModel> ProjectTeams { get; set; }
      
      public ICollection<ProjectSimplifiedUserModel> ProjectUsers { get; set; }
   }
}
